/*
 * Animates a 3D position with three independent MoveableFloat values, one per axis, all starting
 * at zero. Set and MoveWithConstTime pass each axis its target, OnUpdate advances all three, and
 * Current combines them back into a Vector3.
 */
using System;
using UnityEngine;

namespace Utils {
	public class MoveableVector3 {
		readonly MoveableFloat PositionX = new MoveableFloat(0);
		readonly MoveableFloat PositionY = new MoveableFloat(0);
		readonly MoveableFloat PositionZ = new MoveableFloat(0);

		public MoveableVector3() {
		}

		public Vector3 Current {
			get {
				return new Vector3(PositionX.Current, PositionY.Current, PositionZ.Current);
			}
		}
		
		public void Set(Vector3 position) {
			PositionX.Set(position.x);
			PositionY.Set(position.y);
			PositionZ.Set(position.z);
		}
		
		public void OnUpdate(float elapse) {
			PositionX.OnUpdate(elapse);
			PositionY.OnUpdate(elapse);
			PositionZ.OnUpdate(elapse);
		}


		/// <summary>
		/// Each axis gets the same speed, easing function and skip flag, but each one moves from
		/// its own current value.
		/// </summary>
		public void MoveWithConstTime(Vector3 position, float speed, Func<float, float> func, bool skipProcess = false) {
			PositionX.MoveToWithConstTime(position.x, speed, func, skipProcess);
			PositionY.MoveToWithConstTime(position.y, speed, func, skipProcess);
			PositionZ.MoveToWithConstTime(position.z, speed, func, skipProcess);
		}
	}
}
