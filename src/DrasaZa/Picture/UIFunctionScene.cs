/*
 * Plain class whose LoadLibraryScene and AllMessage methods perform no action when called.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;
using DrasaZa;
namespace DrasaZa.Picture
{
    public class UIFunctionScene
    {
        public void LoadLibraryScene()
        {
            
        }

        public void AllMessage()
        {
            
        }
    }
}
