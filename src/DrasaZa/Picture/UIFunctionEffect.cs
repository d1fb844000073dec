/*
 * Provides visual helpers for the picture-book screens. ChooseStar moves one shared star effect
 * under a chosen object. CreateScoreEffect builds a score popup from a high-score or low-score
 * prefab. PlayScoreEffect chains DOTween animations that fly a big star onto a small one, then
 * swap them. CutImage sizes an Image to fit its sprite within a box.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DrasaZa.MonoSingleton;

namespace DrasaZa.Picture
{
    public class UIFunctionEffect
    {
        public void ChooseStar(GameObject gameObject)
        {
            // The star effect is a single shared object, so choosing a new star moves it away from
            // the previous one.
            MonoSingletonDontDestroy<ABCGDM>.My.starEffect.transform.SetParent(gameObject.transform);
            MonoSingletonDontDestroy<ABCGDM>.My.starEffect.transform.localPosition = Vector3.zero;
        }

        public GameObject CreateScoreEffect(Transform parent, float score)
        {
            GameObject scoreNumber;
            // A score equal to scoreLine counts as high: with scoreLine 60, a score of 60 or 75
            // uses the high prefab.
            if (score >= MonoSingletonDontDestroy<ABCGDM>.My.scoreLine)
            {
                scoreNumber = UnityEngine.Object.Instantiate<GameObject>(MonoSingletonDontDestroy<ABCGDM>.My.highScoreEffectPrefab, parent);
            }
            else
            {
                scoreNumber = UnityEngine.Object.Instantiate<GameObject>(MonoSingletonDontDestroy<ABCGDM>.My.lowScoreEffectPrefab, parent);
            }
            // The prefab must have a last child with at least six children; indices 3, 4 and 5 are
            // the text layers that all get the same score.
            Transform scoreNumber_Transform = scoreNumber.transform.GetChild(scoreNumber.transform.childCount - 1);
            scoreNumber_Transform.GetChild(3).GetComponent<Text>().text = score.ToString();
            scoreNumber_Transform.GetChild(4).GetComponent<Text>().text = score.ToString();
            scoreNumber_Transform.GetChild(5).GetComponent<Text>().text = score.ToString();
            return scoreNumber;
            
        }
        
        public void PlayScoreEffect(GameObject bigStar,GameObject smallStar,Action moveEnd,Action scaleEnd)
        {
            // The steps run strictly in order through nested OnComplete callbacks. The big star
            // moves for 1s, shrinks for 0.4s and is then destroyed. After that moveEnd fires, and
            // the small star pops from zero scale with an elastic ease over 0.6s before scaleEnd
            // fires.
            bigStar.transform.DOMove(smallStar.transform.position,1f).OnComplete(()=> {
                bigStar.transform.DOScale(new Vector3(0, 0,1),0.4f).OnComplete(()=> {
                    UnityEngine.Object.Destroy(bigStar, 0.01f);
                    if (moveEnd != null)
                    {
                        moveEnd();
                    }
                    smallStar.transform.localScale = new Vector3(0,0,0);
                    smallStar.SetActive(true);
                    smallStar.transform.DOScale(new Vector3(1,1,1),0.6f).SetEase(Ease.OutElastic).OnComplete(()=> {
                        if (scaleEnd != null)
                        {
                            scaleEnd();
                        }
                    });
                });
            });
        }

        public void CutImage(Image image,Sprite sprite)
        {
            float i = sprite.texture.height;
            float j = sprite.texture.width;
            float k = 1;
            // Tries scale factors 1.0, 0.9 and so on down to 0.1, and keeps the first one that
            // puts the width under 400 and the height under 580. A 900 by 600 texture stops at
            // 0.4, giving 360 by 240. If no factor fits, k remains at 0.1.
            for(int m = 0; m < 10; m++)
            {
                k = 1 - m * 0.1f;
                if (j * k < 400 && i * k < 580)
                {
                    break;
                }
            }
            image.rectTransform.sizeDelta = new Vector2(j * k, i * k);
            image.sprite = sprite;
        }

    }
}
