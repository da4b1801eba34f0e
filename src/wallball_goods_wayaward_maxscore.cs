using UnityEngine;

/// <summary>
/// Shows a max score value followed by "分" on a text mesh.
/// </summary>
public class wallball_goods_wayaward_maxscore:MonoBehaviour {
	public TextMesh maxscoreTextMesh;	// 最高分显示

	public void SetMaxScoreTextMesh(int maxscore) {
		maxscoreTextMesh.text = maxscore.ToString() + "分";
	}
}
