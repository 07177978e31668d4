/*
 * Drives mud particles from a wheel. Collisions on the wheel's joint object with a masked layer
 * set a flag and store the first contact. Each physics step then either disables emission, or
 * places, orients and scales the spray from that contact and the joint speed and clears the flag.
 */
using Assets.Code.Utils;
using com.beltelor.CalroRa.Extensions;
using UnityEngine;

namespace Assets.Code {

	class WheelParticlesAdvanced : MonoBehaviour {

		public HingeJoint2D wheelJoint;
		public ParticleSystem mudParticles;
		public LayerMask layerMask;
		public Vector3 rotationForward;
		public Vector3 rotationBack;
		public Vector3 posForward;
		public Vector3 posBack;
		public Transform particlesParent;
		public Transform particlesInner;
    public float emmisionRate = 1f;
    public float speedRate = 1f;

		private ParticleSystem.EmissionModule emission;
		private bool doMud;
		private ContactPoint2D contact;

		public void Start() {
			wheelJoint.gameObject.EnsureComponent<Collision2DObs>().collisionEnterStay.subscribe(onCollision);
			emission = mudParticles.emission;
		}

		private void onCollision(Collision2D col) {
			// Shifts 1 by the hit object's layer and tests it against the mask, so only layers
			// selected in layerMask count; layer 8 passes only when bit 8 is set.
			if( ( 1 << col.gameObject.layer & (int)layerMask ) == 0) return;
			contact = col.contacts[0];
			doMud = true;
		}

		public void FixedUpdate() {
			emission.enabled = doMud;
			if( !doMud ) return;
			var jointSpeed = wheelJoint.jointSpeed;
      // Rate and start speed scale with the absolute joint speed: -200 with emmisionRate 0.5 gives
      // 100.
      emission.rate = new ParticleSystem.MinMaxCurve(Mathf.Abs(jointSpeed) * emmisionRate);
      mudParticles.startSpeed = Mathf.Abs(jointSpeed) * speedRate;
      particlesParent.position = new Vector3(contact.point.x, contact.point.y, transform.position.z);
			// Turns the spray so its local up follows the contact normal: a normal of (0,1) gives
			// 90 - 90 = 0 degrees.
			particlesParent.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(contact.normal.y, contact.normal.x) * Mathf.Rad2Deg - 90);
			// A positive joint speed selects the forward pose; zero or a negative speed selects
			// the back pose.
			particlesInner.localEulerAngles = jointSpeed > 0 ? rotationForward : rotationBack;
			particlesInner.localPosition = jointSpeed > 0 ? posForward : posBack;
			// Cleared each step, so emission turns off on the next step unless a new collision
			// sets the flag again.
			doMud = false;
		}

	}

}
