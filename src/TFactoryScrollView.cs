using UnityEngine;

public class TFactoryScrollView : UIScrollView
{

	public override Bounds bounds
	{
		get
		{
			// Bounds are cached until NGUI clears mCalculatedBounds.
			if (!mCalculatedBounds)
			{
				mCalculatedBounds = true;
				mTrans = transform;
				mBounds = NGUIMath.CalculateRelativeWidgetBounds(mTrans, mTrans);
				

				Vector4 clip = mPanel.finalClipRegion;
				//기존의 왼쪽X 끝변이 존재하지 않은 경우엔 끝점 넓혀줌.
				//우측X,좌측X는 이런식으로 넓혀줘도 묘하게 발동된다. (우측에서만) 상하는 굉장히 치명적이어서 신경안쓴다.
				//하지만 에딧창 크기 이상을 벗어나지 않도록 아예 우측X,좌측X 처리를 해준다.
				if(mBounds.max.x < clip.z && clip.x <= 0 )
					mBounds.SetMinMax(mBounds.min, new Vector3(clip.z, mBounds.max.y, mBounds.max.z));
			}
			return mBounds;
		}
	}
}
