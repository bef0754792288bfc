/*
 * Runs a time bomb that starts ticking as soon as it spawns. Each frame it reads the shared
 * PlayerData.BombDeltaTime countdown and does not decrement it here. As the countdown falls, it
 * swaps the clock loop for a faster one, flashes the bomb's material through colours, and finally
 * detonates. Detonation hides the mesh, pushes nearby rigidbodies with an explosion force and
 * credits the bomb mission. After a short delay the bomb object destroys itself, which also ends
 * its running coroutines.
 */
using System.Collections;
using Project.Scripts.UI.Popup;
using UnityEngine;

[AddComponentMenu("Project/Scenes/GameScene/Logic/Bomb")]
public class Bomb : MonoBehaviour
{
	private const float BOMB_DURATION = 10f; //Bomb 터지는 시간 설정
	private const int PLANE_COUNT = 5;

	/// <summary>
	/// Holds a copy of PlayerData.BombDeltaTime taken each frame in UpdateTime, so it shows the
	/// remaining time but setting it has no effect on the countdown.
	/// </summary>
	public float m_UpdateDeltaTime;
	/// <summary>
	/// While true, Update keeps calling UpdateTime; cleared at detonation so the explosion branch
	/// runs once.
	/// </summary>
	private bool m_BombStart;
	/// <summary>
	/// Set by the first step of UpdatePlaneAlpha so the colour-flash coroutine is started only
	/// once.
	/// </summary>
	private bool m_BombColor;
	private float upwardForce = 0f;

	/// <summary>
	/// Radius of the OverlapSphere that collects targets; drawn red in the editor gizmo.
	/// </summary>
	float radius = 240.0f; //Bomb 터질때 영향 범위
	float power = 150.0f; //Bomb 터질때 영향력
	/// <summary>
	/// Falloff radius passed to AddExplosionForce, separate from the search radius; drawn blue in
	/// the gizmo.
	/// </summary>
	float radiusUsed = 150.0f;//보정값

	public GameScene m_GameScene;
	UnityEngine.GameObject m_StarParticleObj;

	//GameObject
	private UnityEngine.GameObject m_GameSceneObj;
	public UnityEngine.GameObject m_BombObj;     //자식들로 돼 있는 다른 obj 불러올떄 잘못 읽혀오는 예외가 생기기에 씬의 시작시 한번 Bomb 관련된 Object들을 모두 읽어준다. 
	UnityEngine.GameObject m_TimerObj;
	SpriteText m_TimerTxt;
	UnityEngine.ParticleSystem m_StarParticle;

	/// <summary>
	/// Ensures the switch from Clock01 to Clock02 happens only once per countdown.
	/// </summary>
	bool m_SoundSet;

	/// <summary>
	/// Four colours, indexed by RandomRange(0, PLANE_COUNT - 1); with the integer overload the
	/// upper bound is exclusive, so indices 0..3 are drawn.
	/// </summary>
	private UnityEngine.Color[] m_PlaneColor = { UnityEngine.Color.red, UnityEngine.Color.magenta, UnityEngine.Color.gray, UnityEngine.Color.cyan };

	private void Start()
	{
		// Must run before the first Update, because UpdateTime plays m_StarParticle at detonation.
		this.FindGameObjects();

		m_BombStart = false;
		m_BombColor = false;
		m_UpdateDeltaTime = 0f;

		BombStart();
	}

	private void Update()
	{
		if (m_BombStart)
			this.UpdateTime();
	}

	private void FindGameObjects()
	{
		m_BombObj = this.gameObject;
		// Transform.FindChild looks only at direct children, so the effect object must sit
		// directly under the bomb or .gameObject throws.
		m_StarParticleObj = this.gameObject.transform.FindChild("Eft_Bomb_explosion").gameObject;
		m_StarParticle = m_StarParticleObj.GetComponent<UnityEngine.ParticleSystem>();
		// Stopped up front so the explosion effect plays only at detonation.
		m_StarParticle.Stop();
	}
	public void BombStart()
	{
		m_BombStart = true;
		m_SoundSet = false;
		
		// The looping Clock01 tick runs until the 6 second mark or until DestroyBomb stops it.
		GL.Inst.SoundMgr.PlaySound(PlayType.Loop, GameSceneSound.Clock01);
	}

	private void UpdateTime()
	{
		m_UpdateDeltaTime = DM.Inst.PlayerData.BombDeltaTime;

		// If the countdown already reads 6 or less on the first frame, the swap to Clock02 happens
		// immediately.
		if (m_UpdateDeltaTime <= 6f && !m_SoundSet)
		{
			GL.Inst.SoundMgr.StopSound(GameSceneSound.Clock01);
			GL.Inst.SoundMgr.PlaySound(PlayType.Loop, GameSceneSound.Clock02);

			m_SoundSet = true;
		}
		
		if (m_UpdateDeltaTime <= 0.0f)
		{
			GL.Inst.SoundMgr.StopSound(GameSceneSound.Clock02);

			// The effect is turned to face the main camera before playing.
			m_StarParticle.transform.LookAt(Camera.mainCamera.transform.position);
			m_StarParticle.Play();

			GL.Inst.SoundMgr.PlaySound(PlayType.OneShot, GameSceneSound.BombEnd);
			
			StartCoroutine(BombExplosion());
			
			// Clearing the flag stops further UpdateTime calls, and zeroing the shared value makes
			// the countdown read as finished.
			m_BombStart = false;
			DM.Inst.PlayerData.BombDeltaTime = 0;
		}

		// 터지기 직전 오브젝트 색깔 바뀌는 연출 들어감
		if (!m_BombColor && m_UpdateDeltaTime <= 4f)
		{
			// The colour-flash check still runs on the detonation frame, so a countdown that jumps
			// straight from above 4 to 0 starts the flash alongside the explosion.
			StartCoroutine(UpdatePlaneAlpha());
		}
	}

	IEnumerator BombExplosion()
	{
		// The mesh is hidden first, and the 0.1 second wait lets the particle effect start before
		// objects are pushed.
		m_BombObj.renderer.enabled = false;
		yield return new WaitForSeconds(0.1f);
		
		UnityEngine.Vector3 explosionPos = this.gameObject.transform.position;
		UnityEngine.Collider[] colliders = UnityEngine.Physics.OverlapSphere(explosionPos, radius);

		foreach (UnityEngine.Collider hit in colliders)
		{
			if (hit == null)
				continue;

			// Colliders named Floor are never pushed.
			if (hit.name != "Floor")
			{
				if (hit.name == "Box(Clone)" || hit.name == "Box1(Clone)")
				{
					// Box crates are made light just for the force call and then given back fixed
					// masses of 10 and 15, so the blast moves them far more than their resting
					// mass would allow.
					hit.rigidbody.mass = 0.5f;
				}
				if (hit.rigidbody)
				{
					// With power 150, falloff radius 150 and zero upward modifier, a target at the
					// centre gets the full push, fading to none at 150 units even though targets
					// out to 240 are collected.
					hit.rigidbody.AddExplosionForce(power, explosionPos, radiusUsed, upwardForce);

					if (hit.name == "Box(Clone)")
						hit.rigidbody.mass = 10.0f;
					else if (hit.name == "Box1(Clone)")
						hit.rigidbody.mass = 15.0f;
				}
			}
		}

		radiusUsed = (radius - radiusUsed) / 2 * Time.deltaTime;

		//원상복귀
		m_BombObj.renderer.material.color = UnityEngine.Color.white;
		// Counts one BombExplosion mission step per detonation.
		DM.Inst.PlayerData.SetMission((int)Mission.BombExplosion, 1);

		yield return new WaitForSeconds(1.2f);
		// The 1.2 second wait gives the particle effect and BombEnd sound time to play before the
		// object disappears.
		DestroyBomb();
	}

	private void DestroyBomb()
	{
		// Both clock loops are stopped because either one may still be playing.
		GL.Inst.SoundMgr.StopSound(GameSceneSound.Clock01);
		GL.Inst.SoundMgr.StopSound(GameSceneSound.Clock02);

		// m_BombObj is this component's own object, so destroying it removes the bomb and cancels
		// its coroutines.
		Destroy(m_BombObj);
	}

	// 폭발 반경 표시
	protected virtual void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(transform.position, radius);

		Gizmos.color = Color.blue;
		Gizmos.DrawWireSphere(transform.position, radiusUsed);
	}

	/// <summary>
	/// Flashes 15 random palette colours with delays shrinking from 0.3 to 0.05 seconds, then steps
	/// through 12 fixed colours at 0.03 and 0.01 second intervals, about 2.73 seconds in total;
	/// setting m_BombColor before the first yield prevents a second start from the next frame.
	/// </summary>
	private IEnumerator UpdatePlaneAlpha()
	{
		m_BombColor = true;

		yield return new WaitForSeconds(0.3f);
		m_BombObj.renderer.material.color = m_PlaneColor[UnityEngine.Random.RandomRange(0, PLANE_COUNT - 1)];
		yield return new WaitForSeconds(0.3f);
		m_BombObj.renderer.material.color = m_PlaneColor[UnityEngine.Random.RandomRange(0, PLANE_COUNT - 1)];
		yield return new WaitForSeconds(0.3f);
		m_BombObj.renderer.material.color = m_PlaneColor[UnityEngine.Random.RandomRange(0, PLANE_COUNT - 1)];
		yield return new WaitForSeconds(0.2f);
		m_BombObj.renderer.material.color = m_PlaneColor[UnityEngine.Random.RandomRange(0, PLANE_COUNT - 1)];
		yield return new WaitForSeconds(0.2f);
		m_BombObj.renderer.material.color = m_PlaneColor[UnityEngine.Random.RandomRange(0, PLANE_COUNT - 1)];
		yield return new WaitForSeconds(0.15f);
		m_BombObj.renderer.material.color = m_PlaneColor[UnityEngine.Random.RandomRange(0, PLANE_COUNT - 1)];
		yield return new WaitForSeconds(0.15f);
		m_BombObj.renderer.material.color = m_PlaneColor[UnityEngine.Random.RandomRange(0, PLANE_COUNT - 1)];
		yield return new WaitForSeconds(0.15f);
		m_BombObj.renderer.material.color = m_PlaneColor[UnityEngine.Random.RandomRange(0, PLANE_COUNT - 1)];
		yield return new WaitForSeconds(0.15f);
		m_BombObj.renderer.material.color = m_PlaneColor[UnityEngine.Random.RandomRange(0, PLANE_COUNT - 1)];
		yield return new WaitForSeconds(0.15f);
		m_BombObj.renderer.material.color = m_PlaneColor[UnityEngine.Random.RandomRange(0, PLANE_COUNT - 1)];
		yield return new WaitForSeconds(0.15f);
		m_BombObj.renderer.material.color = m_PlaneColor[UnityEngine.Random.RandomRange(0, PLANE_COUNT - 1)];
		yield return new WaitForSeconds(0.1f);
		m_BombObj.renderer.material.color = m_PlaneColor[UnityEngine.Random.RandomRange(0, PLANE_COUNT - 1)];
		yield return new WaitForSeconds(0.08f);
		m_BombObj.renderer.material.color = m_PlaneColor[UnityEngine.Random.RandomRange(0, PLANE_COUNT - 1)];
		yield return new WaitForSeconds(0.06f);
		m_BombObj.renderer.material.color = m_PlaneColor[UnityEngine.Random.RandomRange(0, PLANE_COUNT - 1)];
		yield return new WaitForSeconds(0.05f);
		m_BombObj.renderer.material.color = m_PlaneColor[UnityEngine.Random.RandomRange(0, PLANE_COUNT - 1)];
		yield return new WaitForSeconds(0.03f);
		m_BombObj.renderer.material.color = new UnityEngine.Color(255f, 20f, 20f);
		yield return new WaitForSeconds(0.03f);
		m_BombObj.renderer.material.color = new UnityEngine.Color(255f, 40f, 40f);
		yield return new WaitForSeconds(0.03f);
		m_BombObj.renderer.material.color = new UnityEngine.Color(255f, 60f, 60f);
		yield return new WaitForSeconds(0.03f);
		m_BombObj.renderer.material.color = new UnityEngine.Color(255f, 80f, 80f);
		yield return new WaitForSeconds(0.03f);
		m_BombObj.renderer.material.color = new UnityEngine.Color(255f, 100f, 100f);
		yield return new WaitForSeconds(0.03f);
		m_BombObj.renderer.material.color = new UnityEngine.Color(255f, 130f, 130f);
		yield return new WaitForSeconds(0.01f);
		m_BombObj.renderer.material.color = new UnityEngine.Color(255f, 150f, 150f);
		yield return new WaitForSeconds(0.01f);
		m_BombObj.renderer.material.color = new UnityEngine.Color(255f, 170f, 170f);
		yield return new WaitForSeconds(0.01f);
		m_BombObj.renderer.material.color = new UnityEngine.Color(255f, 190f, 190f);
		yield return new WaitForSeconds(0.01f);
		m_BombObj.renderer.material.color = new UnityEngine.Color(255f, 210f, 210f);
		yield return new WaitForSeconds(0.01f);
		m_BombObj.renderer.material.color = new UnityEngine.Color(255f, 230f, 230f);
		yield return new WaitForSeconds(0.01f);
		m_BombObj.renderer.material.color = new UnityEngine.Color(255f, 255f, 255f);
	}
}
