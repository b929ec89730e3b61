/*
 * Declares the P052 page as a scene and, after the base start, calls
 * RemoveFollowTouchControl(true).
 */
using UnityEngine;

public class P052Scene : PBaseScene {
	protected override PageNumber GetPageNum() {
		return PageNumber.P052;
	}

	protected override void SuperAwake() {
		base.SuperAwake();
	}

	protected override void SuperStart() {
		base.SuperStart();
		RemoveFollowTouchControl(true);
	}
}
