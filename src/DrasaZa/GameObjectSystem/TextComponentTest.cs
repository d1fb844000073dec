/*
 * Visual check for TextComponentManager. Start creates gameObjectNumber empty RectTransforms, plus
 * one per line returned by GetLinesPosition, all parented under the Transform from
 * GM.My.GetOrAddComponent for "Text". Update then resizes and repositions them every frame from
 * the public ratio, gap and width fields, so edits made in the Inspector show at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace DrasaZa.GameObjectSystem
{
    /// <summary>
    /// 测试
    /// </summary>
    public class TextComponentTest : MonoBehaviour
    {
        public float horizontalRatio;
        public float verticalRatio;
        public float width;
        public float horizontalInterpolation;
        public float verticalInterpolation;
        public int gameObjectNumber;

        /// <summary>
        /// Filled once at Start; Update runs the layout passes only when these are non-empty.
        /// </summary>
        readonly List<RectTransform> gameObjectList = new List<RectTransform>();
        readonly List<RectTransform> lineList = new List<RectTransform>();

        void Start()
        {
            CreateGameObjects();
            CreateLine();
        }

        public void SetPosition()
        {
            TextComponentManager textComponentManager = GM.My.GetOrAddComponent<TextComponentManager>("Text");
            Text text = GM.My.GetOrAddComponent<Text>("Text", false);
            List<Vector3> poistions = new List<Vector3>();
            // Positions are computed for every requested index, including ones outside the grid,
            // which come back as the zero vector.
            for (int i = 0; i < gameObjectNumber; i++)
            {
                poistions.Add(textComponentManager.GetCharacterLocalPosition(i, horizontalRatio, verticalRatio, horizontalInterpolation, verticalInterpolation));
            }
            // Only the rects made at Start are placed, even if gameObjectNumber is raised later.
            for (int i = 0; i < gameObjectNumber && i < gameObjectList.Count; i++)
            {
                // Each rect is sized to one cell without the gaps or lineSpacing: fontSize times
                // each ratio.
                gameObjectList[i].sizeDelta = new Vector2(text.fontSize * horizontalRatio, text.fontSize * verticalRatio);
                gameObjectList[i].localPosition = poistions[i];
            }
        }

        public void SetLinePosition()
        {
            TextComponentManager textComponentManager = GM.My.GetOrAddComponent<TextComponentManager>("Text");
            Text text = GM.My.GetOrAddComponent<Text>("Text", false);
            List<Vector3> poistions = textComponentManager.GetLinesPosition(verticalRatio, width);
            // lineList is sized from the line count at Start; lines beyond it are not drawn.
            for (int i = 0; i < poistions.Count && i < lineList.Count; i++)
            {
                // Each line spans the full text width and is width units tall, matching the step
                // GetLinesPosition uses.
                lineList[i].sizeDelta = new Vector2(text.rectTransform.sizeDelta.x, width);
                lineList[i].localPosition = poistions[i];
            }
        }

        public void CreateGameObjects()
        {
            for (int i = 0; i < gameObjectNumber; i++)
            {
                GameObject go = new GameObject();
                // AddComponent<RectTransform> replaces the plain Transform that a new GameObject
                // starts with.
                RectTransform yellow = go.AddComponent<RectTransform>();
                // Assigning parent keeps the world transform, so the next line resets the scale to
                // 1 in the parent's local space.
                go.transform.parent = GM.My.GetOrAddComponent<Transform>("Text", false);
                yellow.localScale = new Vector3(1f, 1f, 1f);
                gameObjectList.Add(yellow);
            }
        }

        public void CreateLine()
        {
            TextComponentManager textComponentManager = GM.My.GetOrAddComponent<TextComponentManager>("Text");
            List<Vector3> poistions = textComponentManager.GetLinesPosition(verticalRatio, width);
            for (int i = 0; i < poistions.Count; i++)
            {
                GameObject go = new GameObject();
                RectTransform gray = go.AddComponent<RectTransform>();
                go.transform.parent = GM.My.GetOrAddComponent<Transform>("Text", false);
                gray.localScale = new Vector3(1f, 1f, 1f);
                lineList.Add(gray);
            }
        }

        private void Update()
        {
            if (gameObjectList != null && gameObjectList.Count > 0) { SetPosition(); }
            if (lineList != null && lineList.Count > 0) { SetLinePosition(); }
        }



    }
}
