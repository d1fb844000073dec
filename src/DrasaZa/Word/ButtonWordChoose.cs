/*
 * Passes a touch on a card to the WordManager singleton, which runs its choice coroutine with this
 * button's player and card indices.
 */
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
using UnityEngine.UI;

namespace DrasaZa.Word
{
    public class ButtonWordChoose : UITouchClick
    {
        public int playerNumber;
        public int cardNubmer;

        protected override void _InputFunction()
        {
            base.StartCoroutine(MonoSingletonDontDestroy<WordManager>.My.ButtonWordChoose(this.playerNumber, this.cardNubmer));
        }
    }
}
