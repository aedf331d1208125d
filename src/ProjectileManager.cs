/*
 * Runs the player's shooting. Update gates input on ad views, a frame-skip counter, time scale and
 * canShootBullet. While the button is held, a raycast places the reticle and aims the arm; on
 * release it fires the next projectile from the static projectiles array toward the last touch
 * point. Start builds one HUD icon per projectile, and each shot destroys the front icon and
 * slides the rest left. When none remain, Level is told to wait for live projectiles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ProjectileManager : MonoBehaviour
{
	/// <summary>
	/// A force passed to AddForce, not a speed; Projectile.LateUpdate then sets the actual speed.
	/// </summary>
	public const float projectileSpeed = 15000.0f;
	/// <summary>
	/// Must be filled before Start runs, since Start sizes the HUD from its length.
	/// </summary>
	public static Projectile[] projectiles;
	public static int projectileCount;

	private static GameObject[] sprites;

	public Transform shootPoint;
	private const float imageSpacing = 1.0f;
	private float widthBuffer = -0.25f;
	private float widthOffset = 0.0f;
	/// <summary>
	/// Index of the next projectile to fire, which also equals the number of shots taken.
	/// </summary>
	private static int projectileIndex;
	
	public Transform armJoint;

	public Reticle reticule;
	private Vector3 reticuleOffset;

	private Vector3 hudBulletPos;

	public static ArrayList liveProjectiles;
	
	private Vector3 armRot;

	[HideInInspector]
	public RaycastHit touchHit;

	public static bool canShootBullet = true;

	/// <summary>
	/// Layer mask for the touch raycast; Update also requires the hit object to be on layer 12.
	/// </summary>
	private int fireTouchMask = 12288;

	private Vector3 lastTouchPoint = Vector3.zero;

	/// <summary>
	/// When positive, Update skips one frame per unit and counts down, so callers can suppress
	/// input for a set number of frames.
	/// </summary>
	public static int pauseUpdate = 0;

	private bool canShoot = false;
	
	void Start()
	{
		canShootBullet = false;

		hudBulletPos = BulletStartPos.instance.transform.position;
		reticuleOffset = new Vector3(-2.0f, 1.0f, 0.0f);
		projectileIndex = 0;
		liveProjectiles = new ArrayList();

		// sprites and projectiles stay index-aligned: sprite i is the HUD icon for projectile i.
		sprites = new GameObject[projectiles.Length];
		projectileCount = projectiles.Length;

		// create the hud projectiles
		for(int i = 0; i < projectiles.Length; i++)
		{
			sprites[i] = SetImageToDisplay(projectiles[i].name+"Image");
		}
	}

	void OnDestroy()
	{
		for (int i = 0; i < projectiles.Length; i++)
		{
			projectiles[i] = null;
		}
	}

	/// <summary>
	/// Loads the "&lt;name&gt;Image" resource, or the one under "_small/" on small screens, and
	/// places it one step right of the previous icon. Each step is 1.0 - 0.25 = 0.75, so icons sit
	/// at offsets 0, 0.75, 1.5 and so on from hudBulletPos.
	/// </summary>
	GameObject SetImageToDisplay(string imagename)
	{
		string newImageName = imagename;

		if(Level.isSmallScreen)
			newImageName = "_small/"+imagename;
		
		GameObject temp = (GameObject)Instantiate(Resources.Load(newImageName));
		temp.transform.parent = transform;

		Vector3 pos = hudBulletPos;
		pos.x += widthOffset;
		temp.transform.position = pos;

		temp.transform.rotation = transform.rotation;

		widthOffset += imageSpacing + widthBuffer;

		return temp;
	}

	/// <summary>
	/// Slides every remaining icon left by one 0.75 step, so the next icon takes the first
	/// position, then destroys the current icon and advances the index.
	/// </summary>
	void RemoveProjectile()
	{
		for (int i = 0; i < sprites.Length; i++)
		{
			if (sprites[i])
			{
				Vector3 pos = sprites[i].transform.position;
				pos.x -= imageSpacing + widthBuffer;
				sprites[i].transform.position = pos;
			}
		}

		Destroy(sprites[projectileIndex]);
		projectileIndex++;
		projectileCount--;

		// On the last shot, Level is told to start watching for projectiles, which only ends once
		// the live list empties.
		if(projectileCount == 0 && Level.instance)
			Level.instance.ListenForBullets();

	}

	public static Vector3 GetHUDProjectilePosition(int index)
	{
		return sprites[projectileIndex + index].transform.position;
	}

	public static int GetShotCount()
	{ 
		return projectileIndex; 
	}

	public static void RemoveLiveProjectile(Projectile p)
	{
		liveProjectiles.Remove(p);
	}
	
	public static bool LiveProjectiles()
	{
		if(liveProjectiles.Count > 0)
		{
			return true;
		}
		return false;
	}

	public static void ShotsDone()
	{
		canShootBullet = false;
	}

	public static int StartProjectileCount()
	{
		return projectiles.Length;
	}

	/// <summary>
	/// Checks run in a fixed order: ad view, frame skip, time scale, then shooting allowed, so a
	/// paused game or a skipped frame leaves the reticle as it is.
	/// </summary>
	void Update()
	{
		// dont fire if we are viewing a chartboost ad
		if(ChartboostSDK.Chartboost.isAnyViewVisible())
			return;

		if(pauseUpdate > 0)
		{
			pauseUpdate--;
			return;
		}

		// dont update when the game is paused (or comming close to paused)
		if(Time.timeScale < 1.0f)
			return;


		// not in projectiles
		if(!canShootBullet)
		{
			// While shooting is not allowed, a visible reticle is hidden once and then left alone.
			if(reticule.IsFadingIn())
			{
				reticule.FadeOut();
			}

			return;
		}

		// check for touchdown
		if(Input.GetMouseButtonDown (0))
		{
			reticule.FadeIn();
		}


		// fingurn bar thing
		if(Input.GetMouseButton(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

			// The aim point sits 2 units left and 1 unit up from the touch, so the finger does not
			// cover the reticle; its z is moved onto the shooting plane.
			Vector3 touchPoint = ray.origin + reticuleOffset;
			touchPoint.z = shootPoint.position.z;
			lastTouchPoint = touchPoint;
			
			// The aim only counts when the ray hits a layer-12 object within 100 units; otherwise
			// canShoot is cleared, so a release there fires nothing.
			if(Physics.Raycast(ray, out touchHit, 100.0f, fireTouchMask) &&
				(touchHit.transform.gameObject.layer == 12))
			{
				if(!reticule.IsFadingIn())
				{
					reticule.FadeIn();
				}
				
				reticule.SetPos(touchPoint);
				
				// To the right of the joint the arm points straight at the touch, with y and z
				// forced back to 90 and 0. To the left but above, it is set straight up. To the
				// left and below, it stays as it was.
				if(touchPoint.x > armJoint.position.x)
				{
					armJoint.LookAt(touchPoint);
					
					// fix the rotation
					armRot = armJoint.eulerAngles;
					armRot.y = 90.0f;
					armRot.z = 0.0f;
					
					armJoint.eulerAngles = armRot;
				}
				else if(touchPoint.y > armJoint.position.y)
				{
					// fix the rotation
					armRot.x = -90.0f;
					armRot.y = 90.0f;
					armRot.z = 0.0f;
					
					armJoint.eulerAngles = armRot; 
				}

				canShoot = true;
			}
			else
			{
				reticule.FadeOutFast();
				canShoot = false;
			}
		}
		
		// A shot happens on release, and only if the last held frame was a valid aim and
		// projectiles remain.
		if(Input.GetMouseButtonUp (0))
		{
			reticule.FadeOut();

			if(projectileIndex < projectiles.Length)
			{
				
				// hold on to the position of the projetile
				// in case we only shoot forward
				Vector3 target = lastTouchPoint;

				if(canShoot)
				{
					Projectile temp = (Projectile)Instantiate(projectiles[projectileIndex], shootPoint.position, Quaternion.identity);
					liveProjectiles.Add(temp);
										
					Vector3 dir;
					// Direction runs from the arm joint, not from shootPoint, to the last aimed
					// point.
					dir = (target - armJoint.transform.position).normalized;
					temp.rigidbody.AddForce(dir*projectileSpeed);
					
					temp.PlayFireSound();

					// remove the projectile from the HUD
					RemoveProjectile();

					// dont play the sound if we fired the last one
					if(projectileCount > 0)
					{
						// The reload sound plays only if another projectile is left.
						SoundManager.PlaySoundFX(gameObject);
					}
				}
			}
			// canShoot is cleared on every release, so the next shot needs a fresh valid aim.
			canShoot = false;
		}
	}
}
