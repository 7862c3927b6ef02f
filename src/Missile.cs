/*
 * Drives a pooled projectile from launch through explosion and back to a GamePool. GetGunvalue
 * must run before each flight: it resets per-shot state, picks a speed, records the target
 * position and scales damage. Update flies toward that point until it is close or a Stop or Player
 * trigger sets it off; then the collider grows to AttackRange, a texture flipbook plays, and after
 * Duration the object is handed back to the pool.
 */
using UnityEngine;

    [System.Serializable]
public class Missile : MonoBehaviour
{ 
    string Name;
    float StrAttack; public float Attack;
    public Vector2 SpeedRange;
    public float AttackRange;
    public float Duration;
    public bool Repeated;
    public Texture[] ExplTexture; public ParticleSystem PS;

    bool Explosion;
    float RepeatedTime; float Speed;
    /// <summary>
    /// CCU is both the next flipbook index and the threshold for counter, which grows by 8 per
    /// second, so a new frame shows about every eighth of a second.
    /// </summary>
    Vector3 targetPos; float CCU = 1;
    GamePool gamePool; bool isGround; float gamePoolTime; bool gamePoolSwitch; float counter;
    BoxCollider box_collider;
    Vector3 flightSize;

    public virtual void Start() { }

    public virtual void Update()
    {
        if (Explosion == true && !gamePoolSwitch)
        { 
            gamePoolTime += Time.deltaTime * 1;
            // Once the explosion has lasted Duration seconds, the collider turns off and the
            // removal phase starts, which also ends the repeated-hit toggling.
            if (!(gamePoolTime < Duration))
            {
                gamePoolTime = 0;
                gamePoolSwitch = true;
                GetComponent<Collider>().enabled = false;
            }
        }//爆炸動畫
        if (Explosion == true && ExplTexture.Length > 1 && counter != 99)
        {
            counter += Time.deltaTime * 8;
            if (!(counter <= CCU))
            {
                if (GetComponent<Renderer>().material.mainTexture != ExplTexture[(int)CCU])
                    if (CCU < ExplTexture.Length - 1)
                    {
                        GetComponent<Renderer>().material.mainTexture = ExplTexture[(int)CCU];
                        CCU += 1;
                    }
                    else
                    {
                        // The last frame shows as the flipbook ends.
                        GetComponent<Renderer>().material.mainTexture = ExplTexture[(int)CCU];
                        GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
                        counter = 99;
                    }
            }
        }
        if (gamePoolSwitch == true)
        {
            gamePoolTime += Time.deltaTime * 1;
            if (Repeated == true) RE_SummonPond();
            // Repeated missiles return to the pool on the first removal frame, while others wait a
            // further five seconds.
            if (!(gamePoolTime < 5)) RE_SummonPond();
        }//爆炸後移除
        if (!Explosion)
        {
            transform.LookAt(targetPos);
            var angles = transform.localEulerAngles;
            // With the pitch fixed at -90, the local down axis lies along the horizontal facing
            // that LookAt set, so the Translate below moves toward the target at Speed units per
            // second.
            angles.x = -90;
            transform.localEulerAngles = angles;
            transform.Translate(Vector3.down * Time.deltaTime * Speed);
            var sqrDistance = (targetPos - transform.position).sqrMagnitude;


            // 0.1 is a squared distance, so the missile explodes within about 0.32 units of the
            // target.
            if (!(sqrDistance > 0.1f))
            {
                GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
                Explosion = true;
                box_collider.size = new Vector3(AttackRange, AttackRange, AttackRange);
                if (PS != null) PS.gameObject.active = true;
            }
        }
        //免疫傷害間格
        if (Explosion == true && !gamePoolSwitch && Repeated == true)
        {
            RepeatedTime += Time.deltaTime * 1;
            // Toggling the collider every 0.3 seconds lets targets still inside the blast trigger
            // again.
            if (!(RepeatedTime < 0.3f)) 
            {
                transform.GetComponent<Collider>().enabled = false;
                transform.GetComponent<Collider>().enabled = true;
                RepeatedTime = 0;
            }
        }//範圍傷害啟動
    }

    public virtual void GetGunvalue(BulletNews GG)
    {
        GetComponent<Renderer>().material.mainTexture = ExplTexture[0];
        box_collider = (BoxCollider)transform.GetComponent<Collider>();
        // A reused missile flies at its first size again, not at the last blast's.
        if (flightSize == Vector3.zero) flightSize = box_collider.size;
        box_collider.size = flightSize;
        transform.GetComponent<Collider>().enabled = true;
        gamePoolSwitch = false; gamePoolTime = 0;
        Explosion = false; RepeatedTime = 0; counter = 0; CCU = 1;
        if (PS != null) PS.gameObject.active = false;
        Speed = Random.Range(SpeedRange.x, SpeedRange.y);
        transform.localRotation = Quaternion.Euler(-90, 0, 0);
        targetPos = GG.target.transform.position;
        StrAttack = Attack;
        // Example: Attack 10 with Data.x 2 gives 10 + 10 * 1 = 20.
        StrAttack = StrAttack + (StrAttack * (GG.Data.x * 0.5f));
        Name = GG.name;
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Stop" && !Explosion)
        {
            GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            Explosion = true;
            box_collider.size = new Vector3(AttackRange, AttackRange, AttackRange);
            if (PS != null) PS.gameObject.active = true;
        }
        if (other.tag == "Player")
        {
            // DontRequireReceiver lets the broadcast pass without error when nothing on the hit
            // object handles GetInjured.
            other.BroadcastMessage("GetInjured", StrAttack, SendMessageOptions.DontRequireReceiver);
            if (!Explosion)
            {
                GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
                Explosion = true;
                box_collider.size = new Vector3(AttackRange, AttackRange, AttackRange);
                if (PS != null) PS.gameObject.active = true;
            }
            // After a player hit, the collider is disabled and the missile is lowered 0.1, so only
            // the Repeated toggling turns hits back on.
            transform.GetComponent<Collider>().enabled = false;
            var position = transform.position;
            position.y -= 0.1f;
            transform.position = position;
        }
    }

    public virtual void RE_SummonPond()
    {
        // GamePool is looked up on every call, and the object is pooled under the Name taken from
        // BulletNews in GetGunvalue.
        gamePool = GamePool.FindObjectOfType<GamePool>();
        if (isGround) return;
        isGround = false;
        gamePool.PL_GamePool(gameObject, Name);
    }
}
