/*
 * Holds one entry's report data in public fields that other code or the Inspector can set. On a
 * click, it forwards all seven fields, in declaration order, to ParentCenterManager.InputBook.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
namespace DrasaZa.ParentCenter
{
    public class InputBook : UITouchClick
    {
        public string repotsn;
        public int PKorRead;
        public Pk_Report pkreportData;
        public Report reportdata;
        public Sprite myimage;
        public string myreadtime;
        public string mytime;
        protected override void _InputFunction()
        {
            MonoSingleton<ParentCenterManager>.My.InputBook(repotsn, PKorRead, pkreportData, reportdata, myimage, myreadtime, mytime);
        }
    }
}
