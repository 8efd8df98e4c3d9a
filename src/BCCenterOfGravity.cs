/*
 * Keeps the runner's root at a set height of 10 units above whatever a downward ray from this
 * object hits. The kind of correction depends on the runner animator's current state. It also
 * reports surface changes to the root by message: entering or leaving a no-gravity area, stepping
 * onto a hele surface, and finding nothing below at all. isNoAny holds that last report until
 * BCHaveGround clears it.
 */
using UnityEngine;

/// <summary>
/// Center of gravity.
/// </summary>
public class BCCenterOfGravity : MonoBehaviour {
	/// <summary>
	/// The runmanager.
	/// </summary>
	public Transform runmanager;
	/// <summary>
	/// The anim.
	/// </summary>
	Animator anim;
	/// <summary>
	/// The is high.
	/// </summary>
	bool isHigh;
	bool isNoGravity;
	bool isNoAny;
	bool isHele;
	int ais;
	Transform lastHit;

	void Awake()
	{
		anim = runmanager.Find ("runner").GetComponent<Animator>();
	}

	void Update()
	{
		// The animator is looked up again while the reference is null, so a runner that replaces
		// the old one under runmanager is picked up on a later frame.
		if (anim == null)
				anim = runmanager.Find ("runner").GetComponent<Animator> ();
		AnimatorStateInfo animationState = anim.GetCurrentAnimatorStateInfo (0);
		// During gjump and lump, no ray is cast and no height is corrected.
		if (animationState.IsName ("gjump") || animationState.IsName ("lump")) {
		} else {
			RaycastHit hit;
			if (animationState.IsName ("hillside")) {
	
				var down = transform.TransformDirection (Vector3.down);

				if (Physics.Raycast (transform.position, down, out hit, 256f)) {
	
					float height = Vector3.Distance (transform.position, hit.point);
					float dis = height - 10f;
					// On "hillside" the body moves 2 units per frame towards that height while it is
					// more than 2 units off it, above or below.
					if (Mathf.Abs (dis) > 2f) {
						transform.root.position -= new Vector3 (0, dis > 0f ? 2f : -2f, 0f);
					}
				}
			}
			else if (animationState.IsName("jump")|| animationState.IsName("jor")) {

				var down = transform.TransformDirection (Vector3.down);

				if (Physics.Raycast (transform.position, down, out hit, 256f)) {
					// While jumping, only gro and hill surfaces count, and the body is only pushed
					// up, never pulled down: a height of 7 raises the root by 3.
					if (!hit.transform.tag.Equals ("gro") & !hit.transform.tag.Equals ("hill"))
						return;

					float height = Vector3.Distance (transform.position, hit.point);
					if (height < 10f)
						transform.root.position += new Vector3 (0, (10f - height), 0f);
				}
			}
			else {
				var down = transform.TransformDirection(Vector3.down);
	
				if (Physics.Raycast(transform.position,down, out hit,256f)) {

					// Inside a no-gravity area every surface is ignored except an exitarea, which
					// ends the area.
					if (isNoGravity) {
						if (hit.transform.tag.Equals ("exitarea")) {
							transform.root.SendMessage("BCNoGravityExited");
							isNoGravity = false;
						}
					}
					else {
						if (hit.transform.tag.Equals ("enterng")) {
							transform.root.SendMessage ("BCNoGround");
							isNoGravity = true;
						} else if (hit.transform.tag.Equals ("hele")) {
						// Retagging the surface to gro makes later frames treat it as plain
						// ground, so the hele entry fires only once. Parenting the root to the
						// surface then carries the runner along with it.
						hit.transform.tag = "gro";
							transform.root.SendMessage ("EnterOfHele");
							transform.root.parent = hit.transform;
							isHele = true;
						hit.transform.parent.SendMessage("HGoEle");
						}
						else {
							if (!hit.transform.tag.Equals ("gro") & !hit.transform.tag.Equals ("hill"))
								{
								return;
								}
							else {
								float height = Vector3.Distance (transform.position, hit.point);
								float dis = height - 10f;

							// Below the target height the root snaps straight up to it. More than
							// 1 unit above, it sinks by an eighth of the gap each frame, so a gap
							// of 16 drops it 2. A gap between 0 and 1 snaps.
							if (dis < 0f) {
								transform.root.position -= new Vector3 (0, dis, 0f);
							} else if (dis > 1f) {
								float sub = dis / 8f;
								transform.root.position -= new Vector3(0,sub,0f);
							} else {
								transform.root.position -= new Vector3(0,dis,0f);
									}}
						}
				}

					// This is reached only for surfaces not rejected above, and BCClearForward
					// relies on the value.
					lastHit = hit.transform;
				}
				else {
					// A miss inside a no-gravity area is expected. Otherwise BCNoAnyThing is sent
					// once and not again until BCHaveGround resets isNoAny.
					if (isNoGravity)
						return;
					if (!isNoAny) {
						print ("isNoAny = " + isNoAny);
					isNoAny = true;
						transform.root.SendMessage ("BCNoAnyThing");
					}
				}
			}
		}
	}

	public void BCClearForward()
	{
		// Sends the last accepted surface transform to that surface's own root.
		lastHit.root.SendMessage ("ClearForward", lastHit);
	}

	public void BCHaveGround()
	{
		isNoAny = false;
	}
}
