/*
 * Every frame, turns the object to face the main camera's forward direction. UpdateImmediate does
 * the same on demand.
 */
using UnityEngine;
/// <summary>
/// 广告牌
/// </summary>
public class BillBoard : MonoBehaviour {
    void Update()
    {
        OnUpdate();
    }

    protected virtual void OnUpdate()
    {
		if (Camera.main)
		{
			Vector3 position = transform.position + Camera.main.transform.forward;
			transform.LookAt(position);
		}
    }

    public void UpdateImmediate()
    {
        OnUpdate();
    }
}
