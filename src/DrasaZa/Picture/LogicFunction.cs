/*
 * Turns page counts and point spans into layout values, and sends a book's stored recording scores
 * to the server. GetStarNumber splits a page count into a left count and a right count.
 * GetPositions spaces points evenly from a start point toward an end point. PushScore is a
 * coroutine that reads the per-page score entries from PlayerPrefs under keys of the form
 * "<currentInputBookID>_<i>" and deletes each one. If IsPushScore is set, it joins them and posts
 * them while a waiting panel is shown. It calls pushEnd in both cases.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DrasaZa.MonoSingleton;

namespace	DrasaZa.Picture
{
    public class LogicFunction
    {
        /// <summary>
        /// The right side gets the floor of half and the left side gets the rest, so an odd count
        /// favours the left: 5 pages gives left 3 and right 2.
        /// </summary>
        public void GetStarNumber(int bookpages, out int leftNumber,out int rightNubmer)
        {
            rightNubmer = bookpages / 2;
            leftNumber = bookpages - rightNubmer;
        }

        public List<Vector3> GetPositions(Vector3 startPoint, Vector3 endPoint, int number)
        {
            Vector3 direction = endPoint - startPoint;
            // Each step is one number-th of the span, and the loop starts at i = 0, so the end
            // point itself is never included: from (0,0,0) to (10,0,0) with number 5 the points
            // are x = 0, 2, 4, 6, 8.
            Vector3 distanceDirection = direction.normalized * (direction.magnitude / number);
            List<Vector3> points = new List<Vector3>();
            Vector3 point = startPoint;
            for (int i = 0; i < number; i++)
            {
                points.Add(point + distanceDirection * i);
            }
            return points;
        }

        public IEnumerator PushScore(Action pushEnd)
        {
            // When scores are not to be pushed, the stored entries are still deleted so they do
            // not carry over to the next attempt.
            if (!MonoSingletonDontDestroy<ABCGDM>.My.IsPushScore)
            {
                for (int i = 1; i <= MonoSingletonDontDestroy<ABCGDM>.My.maxNumber; i++)
                {
                    PlayerPrefs.DeleteKey(MonoSingletonDontDestroy<ABCGDM>.My.currentInputBookID + "_" + i);
                }
                if (pushEnd != null)
                {
                    pushEnd();
                }
            }
            else
            {
                string scorestring = null;

                for (int i = 1; i <= MonoSingletonDontDestroy<ABCGDM>.My.maxNumber; i++)
                {
                    // The values are joined with commas in key order, so for maxNumber 3 holding
                    // "80", "90" and "70" the result is "80,90,70". PlayerPrefs returns an empty
                    // string for a missing key, which leaves an empty slot between commas. If
                    // maxNumber is 0 the loop never runs and scorestring stays null.
                    scorestring += PlayerPrefs.GetString(MonoSingletonDontDestroy<ABCGDM>.My.currentInputBookID + "_" + i);
                    PlayerPrefs.DeleteKey(MonoSingletonDontDestroy<ABCGDM>.My.currentInputBookID + "_" + i);
                    if (i != MonoSingletonDontDestroy<ABCGDM>.My.maxNumber)
                    {
                        scorestring += ",";
                    }
                    else
                    {
                        break;
                    }
                }

                // The waiting panel stays visible from before the post until one second after
                // CleanData, and only then is pushEnd called.
                MonoSingletonDontDestroy<GM>.My.SetGameObjectSelfActive("EmptyWaiting", true);
                MonoSingletonDontDestroy<GARTARIX>.My.CloseTiming();

                yield return MonoSingletonDontDestroy<GARTARIX>.My.PostAddAudioServer(MonoSingletonDontDestroy<ABCGDM>.My.currentInputBookID, MonoSingletonDontDestroy<GARTARIX>.My.LoadData(MonoSingletonDontDestroy<ABCGDM>.My.MemberID, "ReadWords", MonoSingletonDontDestroy<ABCGDM>.My.currentInputBookID).ToString(), MonoSingletonDontDestroy<GARTARIX>.My.CreateAudioPath(scorestring), scorestring, null);

                MonoSingletonDontDestroy<GARTARIX>.My.CleanData();
                yield return new WaitForSeconds(1f);
                MonoSingletonDontDestroy<GM>.My.SetGameObjectSelfActive("EmptyWaiting", false);
                if (pushEnd != null)
                {
                    pushEnd();
                }

            }

        }
        
        public void GetZipJsonData()
        {
        }


        public void GetScoreJson()
        {
        }
    }
}
