/*
 * Decides whether a painting counts as finished by comparing the renderer's drawn percentage with
 * thresholds, returning one of three integer codes.
 */
using UnityEngine;

[System.Serializable]
public class PaintFinishSettle  {
	
	/// <summary>
	/// Result codes: 0 not finished, 1 finished, -1 when the renderer was already finished or the
	/// type is unhandled.
	/// </summary>
	public static readonly int s_notFinish = 0;
	public static readonly int s_beforeFinish = -1;
	public static readonly int s_finish = 1;
	
	//判断方式
	public enum SettleType{
		Type1st,
	}
	
	[Header("1st -> A")]
	public SettleType Type;
	
	[Header("是否用图片的所有像素(包括空像素)或者只用有效像素 除以 画过以后的像素 算百分比")]
	public bool AllPixel;
	
	[Header("TMax TMid TMin")]
	public float m_max = 1.0f;
	public float m_mid = 0.85f;
	public float m_min = 0.7f;
	
	[Header("涂抹计算的笔刷计算范围大小修正")]
	public Vector2 PixelDrawFix = Vector2.one;
	
	public int GetFinishUtil(RendererUtil renderer, bool isMoving){
		switch (Type) {
			case SettleType.Type1st:
				return GetFinish1nd (renderer, isMoving);
			default:
				break;
		}
		return s_beforeFinish;
	}
	
	/// <summary>
	/// With the defaults, 0.8 gives 0 while moving (below 0.85) but 1 when still (at least 0.7).
	/// </summary>
	public int GetFinish1nd(RendererUtil renderer, bool isMoving){
		
		if(!renderer)
			return s_notFinish;
		
		//画完了
		if (renderer.DrawFinish) {
			// An already finished renderer reports -1, not 1.
			return s_beforeFinish;
		}
		
		//计算完成百分比
		float percentage = renderer.GetDrawPercentage(AllPixel);
		Debug.Log(percentage);
		
		if (percentage >= m_max) {
			return s_finish;
		}
		
		if(isMoving && percentage >= m_mid){
			return s_finish;
		}
		
		if(!isMoving && percentage >= m_min){
			return s_finish;
		}
		return s_notFinish;
	}
}
