// Stand-in for the Easy Touch Controls plug-in (ETCJoystick, ETCTouchPad, their ETCAxis, ETCInput.GetAxis).
// No touch handling: the host moves a control with Hold(axis) and lets it go with Release().
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class ETCAxis
{
	public enum DirectAction { Rotate, Translate }
	public enum AxisInfluenced { X, Y, Z }

	public string name;
	public float speed = 1f;
	public Transform directTransform;
	// What the axis does to directTransform outside turn-and-move, in its local space.
	public DirectAction directAction = DirectAction.Translate;
	public AxisInfluenced axisInfluenced;
	public float axisValue;

	public void Act()
	{
		if (directTransform == null || axisValue == 0f) return;
		Vector3 d = axisInfluenced == AxisInfluenced.X ? Vector3.right : axisInfluenced == AxisInfluenced.Y ? Vector3.up : Vector3.forward;
		d *= axisValue * speed * Time.deltaTime;
		if (directAction == DirectAction.Rotate) directTransform.Rotate(d);
		else directTransform.Translate(d);
	}
}

public abstract class ETCBase : MonoBehaviour
{
	[System.Serializable] public class OnMoveHandler : UnityEvent<Vector2> { }
	[System.Serializable] public class OnMoveEndHandler : UnityEvent { }

	public static List<ETCBase> held = new List<ETCBase>();

	public ETCAxis axisX = new ETCAxis { name = "Horizontal", axisInfluenced = ETCAxis.AxisInfluenced.X };
	public ETCAxis axisY = new ETCAxis { name = "Vertical", axisInfluenced = ETCAxis.AxisInfluenced.Z };
	public OnMoveHandler onMove = new OnMoveHandler();
	public OnMoveEndHandler onMoveEnd = new OnMoveEndHandler();
	public bool isOnDrag;
	public float followHeight, followDistance;
	public bool enableWallDetection;

	bool _activated = true;
	Vector2 axis;

	// Switching a control off lets go of the stick without events, as a reset.
	public bool activated
	{
		get { return _activated; }
		set { _activated = value; if (!value) Drop(); }
	}

	// Host: the stick is moved to axis and held there (ignored while not activated).
	public void Hold(Vector2 axis)
	{
		if (!_activated) return;
		this.axis = axis;
		axisX.axisValue = axis.x;
		axisY.axisValue = axis.y;
		isOnDrag = true;
		held.RemoveAll(c => c == null);
		if (!held.Contains(this)) held.Add(this);
	}

	// Host: the stick is let go; onMoveEnd is sent if it was held.
	public void Release()
	{
		if (!isOnDrag) return;
		Drop();
		onMoveEnd.Invoke();
	}

	void Drop()
	{
		isOnDrag = false;
		axis = Vector2.zero;
		axisX.axisValue = 0f;
		axisY.axisValue = 0f;
		held.Remove(this);
	}

	protected void OnDisable()
	{
		Drop();
	}

	protected void Update()
	{
		if (!isOnDrag) return;
		onMove.Invoke(axis);
		Act(axis);
	}

	protected virtual void Act(Vector2 axis)
	{
		axisX.Act();
		axisY.Act();
	}
}

public class ETCJoystick : ETCBase
{
	public bool isTurnAndMove;
	public float tmSpeed = 10f;
	public float tmAdditionnalRotation;

	// Turn-and-move: directTransform of axisX faces the stick direction (plus tmAdditionnalRotation)
	// and goes forward at tmSpeed scaled by how far the stick is pushed.
	protected override void Act(Vector2 axis)
	{
		if (!isTurnAndMove) { base.Act(axis); return; }
		Transform t = axisX.directTransform;
		if (t == null) return;
		t.rotation = Quaternion.Euler(0f, Mathf.Atan2(axis.x, axis.y) * Mathf.Rad2Deg + tmAdditionnalRotation, 0f);
		t.position += t.forward * tmSpeed * axis.magnitude * Time.deltaTime;
	}
}

public class ETCTouchPad : ETCBase
{
}

public static class ETCInput
{
	// The value of the named axis on a held, enabled control; 0 when none holds it.
	public static float GetAxis(string name)
	{
		foreach (ETCBase c in ETCBase.held)
		{
			if (c == null || !c.isActiveAndEnabled) continue;
			if (c.axisX.name == name) return c.axisX.axisValue;
			if (c.axisY.name == name) return c.axisY.axisValue;
		}
		return 0f;
	}
}
