/*
 * Plays a landing reaction for a selection-screen character. On each physics step it tests for
 * ground with a capsule check against CollisionLayer. On the first grounded step while the
 * animator's "land" flag is false, it sets the flag, spawns the dust effect and plays the landing
 * clip. Components are fetched in Awake, OnEnable and Start; each fetch skips ones already found,
 * except the AudioSource, which is fetched again every time.
 */
using UnityEngine;

public class character_selection_player_anim : MonoBehaviour
{
    private CapsuleCollider capsule;
    private Animator animator;
    public bool isGrounded;
    public AudioClip land_sound;
    public GameObject DustEffectLand;
    public LayerMask CollisionLayer;

    AudioSource AS;
    public character_selection weapon_selection_script;
    void OnEnable()
    {
        if (!capsule)
            capsule = GetComponent<CapsuleCollider>();
        if (!animator)
            animator = GetComponentInChildren<Animator>();

        AS = GetComponent<AudioSource>();      
    }

    void Awake()
    {
        if (!capsule)
            capsule = GetComponent<CapsuleCollider>();
        if (!animator)
            animator = GetComponentInChildren<Animator>();

        AS = GetComponent<AudioSource>();
    }

    void Start()
    {
        if (!capsule)
            capsule = GetComponent<CapsuleCollider>();
        if (!animator)
            animator = GetComponentInChildren<Animator>();

        AS = GetComponent<AudioSource>();
    }

    void FixedUpdate()
    {
        bool wasGrounded = IsGrounded();
        // "land" stays true afterward, so the effect fires once until something else clears the
        // flag.
        if (wasGrounded && !animator.GetBool("land")) {
            animator.SetBool("land",true);          
            // The dust appears 0.13 units above the object's position.
            Instantiate(DustEffectLand, transform.position + Vector3.up * 0.13f, Quaternion.identity);
            AS.PlayOneShot(land_sound);
        }

    }

    public void run_away_previous (int temp) {
    }

    public bool IsGrounded()
    {
        // The lower sphere sits at radius - 0.1 above the position with the capsule's radius, so
        // it always reaches 0.1 units below the position, whatever the radius.
        Vector3 rayStart = transform.position + Vector3.up * (capsule.radius - 0.1f);
        if (Physics.CheckCapsule(transform.position + capsule.center, rayStart, capsule.radius, CollisionLayer)) {
            isGrounded = true;
        } else {
            isGrounded = false;
        }
        return isGrounded;
    }
}
