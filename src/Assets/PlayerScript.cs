/*
 * Moves the player through a CharacterController in either a platformer mode or a free-floating
 * mode, and tracks health. In platformer mode, Update combines horizontal input with jump and
 * gravity. While Slam is set, it redirects that force along one of four directions until
 * StrikeWall ends the slam. TakeDamage updates Health, the bar and the label, and BattleScene
 * receives camera shake and game over.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerScript : MonoBehaviour
{
	public BattleSceneScript BattleScene;

	public UILabel HealthLabel;

	public CharacterController controller;

	public Texture HeartbrokenTexture;

	public Renderer MyRenderer;

	public Transform HealthBar;

	public AudioClip SlamClip;

	public float speed = 6f;

	public float jumpSpeed = 20f;

	public float gravity = 20f;

	public float gravityForce = 3f;

	public float airTime = 2f;

	public bool TakingDamage;

	public bool Platformer;

	public bool Invincible;

	public bool Slam;

	public int SlamDirection;

	public int Health = 99;

	private Vector3 moveDirection;

	private float forceY;

	private float invertGrav;

	public virtual void Start()
	{
		invertGrav = gravity * airTime;
		controller = GetComponent<CharacterController>();
		// Update stays off after Start until another component sets enabled again.
		enabled = false;
	}

	public virtual void Update()
	{
		if (Platformer)
		{
			moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0f, 0f);
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= speed;
			if (controller.isGrounded)
			{
				forceY = 0f;
				// Resetting invertGrav on the ground gives each jump the full boost again; with
				// the defaults, gravity 20 times airTime 2 gives 40.
				invertGrav = gravity * airTime;
				if (Input.GetKeyDown(KeyCode.UpArrow))
				{
					forceY = jumpSpeed;
				}
			}
			// Holding up while airborne adds a shrinking boost. With deltaTime 0.02, the first
			// frame adds about 0.8 while the gravity step below removes 20 × 0.02 × 3 = 1.2, so
			// holding the key slows the fall.
			if (Input.GetKey(KeyCode.UpArrow) && forceY != 0f)
			{
				invertGrav -= Time.deltaTime;
				forceY += invertGrav * Time.deltaTime;
			}
			forceY -= gravity * Time.deltaTime * gravityForce;
			// Slam directions 2 and 4 overwrite the horizontal input, so the player cannot steer
			// during those slams.
			if (!Slam)
			{
				moveDirection.y = forceY;
			}
			else if (SlamDirection == 1)
			{
				moveDirection.y = forceY * -10f;
			}
			else if (SlamDirection == 2)
			{
				moveDirection.x = forceY * -10f;
			}
			else if (SlamDirection == 3)
			{
				moveDirection.y = forceY * 10f;
			}
			else if (SlamDirection == 4)
			{
				moveDirection.x = forceY * 10f;
			}
			controller.Move(moveDirection * Time.deltaTime);
			if (Slam)
			{
				if (SlamDirection == 1)
				{
					if (transform.localPosition.y > -0.007f)
					{
						StrikeWall();
					}
				}
				else if (SlamDirection == 2)
				{
					if (transform.localPosition.x > 0.0437f)
					{
						StrikeWall();
					}
				}
				else if (SlamDirection == 3)
				{
					if (controller.isGrounded)
					{
						StrikeWall();
					}
				}
				else if (SlamDirection == 4 && transform.localPosition.x < -0.0437f)
				{
					StrikeWall();
				}
			}
		}
		else
		{
			moveDirection = new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), 0f);
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= speed;
			controller.Move(moveDirection * Time.deltaTime);
		}
		// Clearing this at the end of each frame means TakeDamage lowers Health at most once
		// between two Update calls.
		TakingDamage = false;
	}

	public virtual void BecomeFloater()
	{
		MyRenderer.material.color = new Color(1f, 0.5f, 1f, 1f);
		Platformer = false;
	}

	public virtual void BecomePlatformer()
	{
		MyRenderer.material.color = new Color(0f, 0f, 1f, 1f);
		Platformer = true;
	}

	public virtual void StrikeWall()
	{
		AudioSource.PlayClipAtPoint(SlamClip, transform.position);
		BattleScene.ShakeCamera = true;
		BattleScene.Intensity = 1;
		Slam = false;
	}

	public virtual void TakeDamage()
	{
		if (!Invincible && !TakingDamage)
		{
			TakingDamage = true;
			audio.Play();
			Health--;
			if (Health <= 0)
			{
				Health = 0;
				BattleScene.GameOver();
			}
			Vector3 localScale = HealthBar.localScale;
			// Bar width is the fraction of 99; for example, 98 health gives a scale of about 0.99.
			localScale.x = Health / 99f;
			HealthBar.localScale = localScale;
			HealthLabel.text = Health + " / 99";
		}
	}
}
