using UnityEngine;

/// <summary>
/// Moves along an arc toward Target once setMove is called, then spawns a pooled burst and despawns
/// itself.
/// </summary>
public class Parabola : MonoBehaviour {
	public float Speed = 1.0f;
	public float G = 1.0f;
	public Vector3 Target = Vector3.zero;

	float Org_Speed;
	float m_len = 5.0f;
	float m_time = 0;
	Vector3 m_ori;

	float m_oldx, m_oldy;

	Transform m_display;

	public bool isMove = false;
	float dis = 0f;
	private Animator _animator;//create for heroes ani
	public Transform[] exploderEffect;//explode effect
	private Vector3 exploderPos; //exploder position
	private Transform effect;
	int currentExploder = 1;
	// Use this for initialization
	void  Start (){
		Org_Speed = Speed;
		m_ori = this.transform.position;
		m_display = this.transform.GetChild (0);
		m_oldx = m_ori.x;
		m_oldy = m_ori.y;
	}


	/// <summary>
	/// Falls back to this transform when Start has not yet cached the child; a positive sign turns
	/// the display 180 degrees around Y.
	/// </summary>
	public void SetXEuler(float x, float sign)
	{
		if (m_display == null) {
			m_display = this.transform;
		}
		int yAngle = 0;
		if (sign > 0)
		{
			yAngle = 180;
		}
		m_display.localEulerAngles = new Vector3 (x, yAngle, 0);
	}
	
	// Update is called once per frame
	void  Update (){
		if (isMove) {
			
			
			
			m_len = Target.x - m_ori.x;
			
			// The arc term is zero at t=0 and at t=|m_len|/Speed, exactly when x has covered m_len,
			// and the last term climbs to Target.y by then. Example: m_len=4, Speed=2 gives landing
			// at t=2, arc offset -0.5*G at t=1.
			float y = 0.5f * G * ( m_time * m_time - Mathf.Abs(m_len) * m_time / Speed) + (Target.y - m_ori.y) * m_time * Speed / Mathf.Abs(m_len);
			float x = Mathf.Sign(m_len) * Speed * m_time;
			
			this.transform.position = m_ori + new Vector3(x , y , 0);
			
			m_oldx = x;
			m_oldy = y;
			
			m_time += Time.deltaTime;
			
			// Stops once x has covered m_len, on the target.
			if (  m_time * Speed >= Mathf.Abs(m_len)  )
			{
				this.transform.position = new Vector3(Target.x, Target.y, m_ori.z);
				this.isMove = false;
				
				this.runExploder();
			}
			
			
		}
		
	}
	
	void runExploder() {
		
		
		exploderPos = transform.position;
		// The effect depth is forced to -2 whatever the projectile's z.
		exploderPos.z = -2;
		exploderPos.y = exploderPos.y - 0.2f;//change the po siton
		
		effect = PathologicalGames.PoolManager.Pools ["HeroPool"].Spawn(exploderEffect[0] , exploderPos , Quaternion.identity );
		effect.GetComponent<ParticleSystem>().Play();
		
		PathologicalGames.PoolManager.Pools ["HeroPool"].Despawn (this.transform);
	
	}

	public void setMove(float x,  float y){
		m_time = 0;
		m_ori = this.transform.position;
		Target.x = x;
		Target.y = y;
		
		isMove = true;

	}
}
