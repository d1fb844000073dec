/*
 * Enforces timed rest breaks in the library scene. While monitoring is on, a timer grows each
 * frame; once it reaches intervalTime seconds, a RestMask object is shown for restTime seconds
 * with a countdown, then hidden, and the timer restarts. Rest state is mirrored into PlayerPrefs
 * as PlayerState, and the rest's start time is saved so that InitRestFunc, run on each library
 * entry, can resume an unfinished rest. Until InitRestFunc loads a saved interval, the large
 * intervalTime default keeps a rest from starting for that many seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using DrasaZa.MonoSingleton;

namespace DrasaZa
{
    /// <summary>
    /// 管理强制休息监测
    /// </summary>
    public class RestMonitoring : MonoSingleton<RestMonitoring>
    {
        /// <summary>
        /// 休息监测开关
        /// </summary>
     
        public bool IfOpenSwitch
        {
            get
            {
                return ifOpenSwitch;
            }
            // Any change of the switch, on or off, restarts the timer and ends any rest, which
            // also writes PlayerState 0 through InRestState.
            set
            {
                ifOpenSwitch = value;
                currentTime = 0;
                InRestState = false;
            }
        }
        /// <summary>
        /// Starts true, so the timer runs from the first frame, even before InitRestFunc sets the
        /// interval.
        /// </summary>
        private bool ifOpenSwitch = true;
        /// <summary>
        /// 时间间隔
        /// </summary>
        public int intervalTime = 9999999;
        /// <summary>
        /// 休息时间
        /// </summary>
        private int restTime = 300;
        /// <summary>
        /// 启动休息状态
        /// </summary>
        public bool InRestState
        {
            get
            {
                return inRestState;
            }
            // Writes PlayerState 1 while resting and 0 otherwise; it leaves currentTime untouched.
            set
            {
                inRestState = value;
                if (value)
                {
                    PlayerPrefs.SetInt("PlayerState", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("PlayerState", 0);
                }
            }
        }
        private bool inRestState;
        /// <summary>
        /// Seconds elapsed, counted toward intervalTime when not resting and toward restTime when
        /// resting; SwitchMonitorState resets it to 0.
        /// </summary>
        private float currentTime;

        /// <summary>
        /// Saves the date as an eight-digit yyyyMMdd int, plus hour, minute and second, for
        /// TimeDifference to compare with the saved rest start.
        /// </summary>
        public void RecordNowTime()
        {
            PlayerPrefs.SetInt("TimeOfDay", int.Parse(System.DateTime.Now.ToString("yyyyMMdd")));
            PlayerPrefs.SetInt("TimeOfHour", DateTime.Now.Hour);
            PlayerPrefs.SetInt("TimeOfMinute", DateTime.Now.Minute);
            PlayerPrefs.SetInt("TimeOfSecond", DateTime.Now.Second);
        }


        /// <summary>
        /// Time accumulates in every scene while the switch is on, but the state is checked only in
        /// LibraryScene, so time spent elsewhere counts at the next check.
        /// </summary>
        void Update()
        {
            if (ifOpenSwitch)
            {
                currentTime += Time.deltaTime;
                if (SceneManager.GetActiveScene().name == "LibraryScene")
                {
                    CheckCurrentState();

                }
            }
        }
        /// <summary>
        /// 切换休息状态
        /// </summary>
        /// <param name="state"></param>
        void SwitchMonitorState(bool state)
        {
            // Sets the field and writes PlayerState directly; resetting currentTime makes the rest
            // countdown or the next interval start from zero.
            inRestState = state;
            currentTime = 0;
            if (inRestState)
            {
                PlayerPrefs.SetInt("PlayerState", 1);
            }
            else
            {
                PlayerPrefs.SetInt("PlayerState", 0);
            }
        }

        /// <summary>
        /// 开始下一个休息状态
        /// </summary>
        void StartNextRestTime()
        {
            SwitchMonitorState(false);
            MonoSingletonDontDestroy<GM>.My.GetGameObject("RestMask").SetActive(false);
        }

        /// <summary>
        /// 开始休息提示
        /// </summary>
        void StartRest()
        {
            SwitchMonitorState(true);
            GameObject restMask = MonoSingletonDontDestroy<GM>.My.GetGameObject("RestMask");
            restMask.SetActive(true);
        }
        /// <summary>
        /// 检查休息状态
        /// </summary>
        void CheckCurrentState()
        {
            // Not resting with the interval reached starts a rest; resting with restTime reached
            // ends it; resting with time left updates the countdown; not resting before the
            // interval does nothing.
            if ((!inRestState) && (currentTime >= intervalTime))
            {
                if (SceneManager.GetActiveScene().name == "LibraryScene")
                {
                    // The start time is saved before StartRest so that a later TimeDifference can
                    // tell how long this rest has run.
                    PlayerPrefs.SetInt("TimeOfRestDay", int.Parse(System.DateTime.Now.ToString("yyyyMMdd")));
                    PlayerPrefs.SetInt("TimeOfRestHour", DateTime.Now.Hour);
                    PlayerPrefs.SetInt("TimeOfRestMinute", DateTime.Now.Minute);
                    PlayerPrefs.SetInt("TimeOfRestSecond", DateTime.Now.Second);

                    StartRest();
                }

            }
            else if ((inRestState) && (currentTime >= restTime))
            {
                StartNextRestTime();
            }
            else if (inRestState && currentTime < restTime)
            {
                // The elapsed time is truncated: with restTime 300 and currentTime 42.7, (int)
                // gives 42 and the text shows 258.
                MonoSingletonDontDestroy<GM>.My.GetGameObject("TextSecond").GetComponent<Text>().text =( restTime-(int)currentTime).ToString();

            }

        }

        /// <summary>
        /// 每次进入图书馆执行的方法
        /// </summary>
        public void InitRestFunc()
        {

            // The saved interval is in minutes and 0 means off; a missing key also reads as 0. For
            // example, 20 gives intervalTime 1200 seconds.
            if (PlayerPrefs.GetInt("intervalTime", 0) != 0)
            {
                intervalTime = PlayerPrefs.GetInt("intervalTime") * 60;
                // Sets the field rather than the property, skipping the reset of currentTime and
                // InRestState; TimeDifference then decides the rest state.
                ifOpenSwitch = true;
                TimeDifference();

            }
            else
            {
                // The property resets the timer and ends any rest, writing PlayerState 0, before
                // the mask is hidden.
                IfOpenSwitch = false;
                MonoSingletonDontDestroy<GM>.My.GetGameObject("RestMask").SetActive(false);
                intervalTime = 99999999;
            }

        }

        /// <summary>
        /// 计算时间差
        /// </summary>
        void TimeDifference()
        {
            RecordNowTime();
            // Only a rest started on the same date can resume; any other day ends it.
            if (PlayerPrefs.GetInt("TimeOfDay") == PlayerPrefs.GetInt("TimeOfRestDay"))
            {
                // Seconds since the rest began. A rest saved at 10:00:00 with the time now
                // 10:03:20 gives 36200 - 36000 = 200; that is below restTime 300, so the rest
                // resumes with currentTime 200 and the countdown shows 100.
                int t = PlayerPrefs.GetInt("TimeOfHour") * 3600 + PlayerPrefs.GetInt("TimeOfMinute") * 60 + PlayerPrefs.GetInt("TimeOfSecond") - PlayerPrefs.GetInt("TimeOfRestHour") * 3600 - PlayerPrefs.GetInt("TimeOfRestMinute") * 60 - PlayerPrefs.GetInt("TimeOfRestSecond");
                if (t >= restTime)
                {
                    InRestState = false;

                }
                else
                {
                    InRestState = true;
                    currentTime = (float)t;

                }
            }
            else
            {
                // Also reached when no rest was ever saved, since TimeOfRestDay then reads as 0
                // and no yyyyMMdd date equals 0.
                InRestState = false;
            }

            // The mask's visibility follows whichever rest state was just decided.
            if (inRestState)

            {
                MonoSingletonDontDestroy<GM>.My.GetGameObject("RestMask").SetActive(true);
            }
            else
            {
                MonoSingletonDontDestroy<GM>.My.GetGameObject("RestMask").SetActive(false);
            }

        }



    }

}
