/*
 * Shows a score label at the pointer position. The label floats up 120 units over one second, and
 * the panel is destroyed after that second.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ScoreTextPanel : MonoBehaviour
{
    public Text scoreText;

    public void ShowScoreTips(string content, Color textColor)
    {
        this.scoreText.color = textColor;
        this.scoreText.rectTransform.anchoredPosition = WordToScenePoint(Input.mousePosition);
        this.scoreText.text = content;
        this.scoreText.transform.DOLocalMoveY(this.scoreText.transform.localPosition.y + 120f, 1f, false);
        Destroy(this.gameObject, 1f);
    }

    private Vector2 WordToScenePoint(Vector3 wordPosition)
    {
        CanvasScaler canvasScaler = GameObject.Find("qiqiuui").gameObject.GetComponent<CanvasScaler>();
        // Blends the width ratio and the height ratio linearly by matchWidthOrHeight to get the
        // canvas scale. With a 1080×1920 reference, a 540×960 screen and match 0.5, scale = 0.25 +
        // 0.25 = 0.5, so the pointer (100,200) maps to (200,400).
        float scale = ((float)Screen.width / canvasScaler.referenceResolution.x) * (1f - canvasScaler.matchWidthOrHeight) + ((float)Screen.height / canvasScaler.referenceResolution.y) * canvasScaler.matchWidthOrHeight;
        return new Vector2(wordPosition.x / scale, wordPosition.y / scale);
    }
}
