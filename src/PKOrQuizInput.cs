/*
 * On touch or click, passes this game object's name to the singleton LibrarySceneManager's
 * GetFunctionByName.
 */
using DrasaZa.Library;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
public class PKOrQuizInput : UITouchClick
{
    protected override void _InputFunction()
    {
        MonoSingleton<LibrarySceneManager>.My.GetFunctionByName(gameObject.name);
    }
}
