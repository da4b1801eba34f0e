/*
 * Progress bar whose width eases toward mprogress every frame at the rate mLerpFactor.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ProgressPanel : SingletonUI<ProgressPanel>
{

	public RectTransform mImage;
	public Text mText;
	float mprogress;
	int mTotalTaskSize;
	public float mLerpFactor = 10f;
    List<WWW> mTask = new List<WWW>();
	
	public void Open(string text)
	{
		mprogress = 0f;
		mTotalTaskSize = 0;
        mTask.Clear();
		SetText(text);
		mImage.localScale = new Vector3(0,1,1);
        transform.localScale = Vector3.one;
	}
	public void Close()
	{
		transform.localScale = Vector3.zero;
	}
	public void SetText(string text)
	{
		mText.text = text;
	}

    public void AddTask(WWW www, int size)
	{
		// A zero size is ignored, which also keeps the division below from running with a zero
		// total.
		if(size == 0) {return;}
		mTask.Add(www);
		// Keeps the done amount fixed while the total grows. Example: 0.5 of 100 is 50; adding 100
		// makes the total 200 and the progress 0.25.
		float process = mprogress * mTotalTaskSize;
		mTotalTaskSize += size;
		mprogress = process / mTotalTaskSize;
		SetProgressSize(mprogress);
	}

	protected override void DoUpdate (float delta)
    {
        SetProgressSize(Mathf.Lerp(mImage.localScale.x, mprogress, delta * mLerpFactor));
	}

	private void SetProgressSize(float width)
	{
        mImage.localScale = new Vector3(width, 1, 1);
	}
}
