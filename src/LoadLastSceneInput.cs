/*
 * Clicking calls GARTARIX's LoadLibrary and passes this component as the argument.
 */
using DrasaZa;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;

/// <summary>
/// 加载场景
/// </summary>
public class LoadLastSceneInput : UITouchClick
{
    protected override void _InputFunction() => MonoSingletonDontDestroy<GARTARIX>.My.LoadLibrary(this);
}
