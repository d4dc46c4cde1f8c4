/*
 * Drives a 2D body's vertical motion by hand each physics step: FixedUpdate checks for ground
 * under the feet, applies a speed-dependent gravity to DirVelocity.y, clamps it, and writes the
 * whole DirVelocity into the Rigidbody2D. SetJumpSpeed and SetAirBone start vertical motion, and a
 * downward jump or an air launch opens a short window, fIgnoreTime, in which ground is not sensed.
 * Falling lets the body drop through the ground collider below unless it is tagged Floor, and
 * restores contact once the body is grounded again.
 */
using UnityEngine;
using System.Collections;

public class Gravity : MonoBehaviour {

    private float fTimer;

    public float fGravity = 24f;
    
    private float fMaxVelocity_Y = -9;
    public Vector2 DirVelocity;
    private CircleCollider2D FootCollider;
    public bool bGrounded;

    private bool airBone;

    private float rate = 1.0f;

    int nGroundLayerMask;

    private Transform MyTransform;
    private Rigidbody2D Rigidbody;

    public float fIgnoreTime = 0.2f;

    private Collider2D _groundCollider;
    public Collider2D GroundCollider
    {
        get
        {
            return _groundCollider;
        }
    }

    void Awake()
    {
        nGroundLayerMask = LayerMask.GetMask("Ground", "MGround");
        FootCollider = GetComponent<CircleCollider2D>();
        MyTransform = transform;
        Rigidbody = GetComponent<Rigidbody2D>();
    }

    public void SetGravityRate( float rate )
    {
        this.rate = rate;
    }

    void FixedUpdate()
    {
        // 지면 보정
        if (0 >= DirVelocity.y)
        {
            // Within fIgnoreTime of fTimer, which a downward SetJumpSpeed or SetAirBone sets,
            // ground is ignored so the body can leave it.
            if (fIgnoreTime > (Time.time - fTimer))
            {
                bGrounded = false;
            }
            else
            {
                // Re-enables the foot collider that SetJumpSpeed turned off. Colliders that
                // FallingCheck set to be ignored are not counted as ground.
                FootCollider.enabled = true;
                Vector2 vGroundCheck = MyTransform.position;
                vGroundCheck.y += 0.05f;
                Collider2D hit = Physics2D.OverlapCircle(vGroundCheck, 0.1f, nGroundLayerMask);
                if (hit != null && Physics2D.GetIgnoreCollision(FootCollider, hit))
                    hit = null;
                if (hit != null)
                {
                    _groundCollider = hit;
                }
                else
                {
                    _groundCollider = null;
                }
                bGrounded = (bool)(hit);
            }
        }
        else
        {
            bGrounded = false;
        }      
        if (!bGrounded)
        {
            // Starting from exactly 0 would give almost no pull, since each step scales with
            // sqrt(|v|). -1 gives a usable start: with fGravity 24 and a 0.02 step, -1 becomes
            // about -1.48.
            if (DirVelocity.y == 0)
                DirVelocity.y = -1f;
        }
        else
        {
            if (airBone) 
                airBone = false;
        }

        // 중력
        if (airBone && 0.4f > DirVelocity.y && -0.4f < DirVelocity.y)
        {
            // After SetAirBone, speeds between -0.4 and 0.4 get a fifth of the normal pull, which
            // gives a slow hover near the top of the arc.
            DirVelocity.y -= fGravity * Mathf.Sqrt(Mathf.Abs(DirVelocity.y) + 0.001f) * Time.fixedDeltaTime * 0.2f;
        }
        else
        {
            DirVelocity.y -= fGravity * Mathf.Sqrt(Mathf.Abs(DirVelocity.y) + 0.001f) * Time.fixedDeltaTime;
            if (DirVelocity.y < 0)
            {
                // rate scales downward speed on every step, so values below 1 compound;
                // SetGravityRate changes it.
                DirVelocity.y *= rate;
            }
        }


        if (DirVelocity.y < fMaxVelocity_Y)
            DirVelocity.y = fMaxVelocity_Y;
        if (bGrounded && 0 > DirVelocity.y)
            DirVelocity.y = 0;

        Rigidbody.velocity = DirVelocity;
    }

    public void Falling()
    {
        Vector2 vGroundCheck = MyTransform.position;
        vGroundCheck.y += 0.05f;
        RaycastHit2D hit = Physics2D.Raycast(vGroundCheck, -Vector2.up, 4.0f, nGroundLayerMask);

        if (hit.collider != null)
        {
            StartCoroutine(FallingCheck(hit.collider));
        }
    }

    IEnumerator FallingCheck(Collider2D collider)
    {
        if (!collider.tag.Equals("Floor"))
        {
            Physics2D.IgnoreCollision(FootCollider, collider, true);
            bGrounded = false;
        }

        yield return new  WaitForEndOfFrame();

        while (!bGrounded)
            yield return null;

        Physics2D.IgnoreCollision(FootCollider, collider, false);
    }

    public void SetJumpSpeed(float JumpSpeed)
    {
        if (0 > JumpSpeed)
        {
            fTimer = Time.time;
            bGrounded = false;
        }
        DirVelocity.y = JumpSpeed;
        FootCollider.enabled = false;
    }

    public void SetAirBone( float value )
    {
        if (0 > value)
            return;

        fTimer = Time.time;
        airBone = true;
        bGrounded = false;
        DirVelocity.y = value;
    }

    void OnDestroy()
    {
        FootCollider = null;
        MyTransform = null;
        Rigidbody = null;
    }

}
