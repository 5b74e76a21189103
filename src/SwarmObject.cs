/*
 * Drives one swarm member. Awake caches its physics, grounding and animation components, and each
 * frame the feet Animator is given the ground state and horizontal speed. SetSwarmController must
 * run before the first Update, because animation speed is scaled by the controller's
 * MaxMovementVelocity. SetGender picks a body sprite and feet color, and both death paths
 * unregister the object from its controller before destroying it.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Groundable2D))]
[RequireComponent(typeof(RigidbodyController2DScript))]

public class SwarmObject : MonoBehaviour {
    public RigidbodyController2DScript Controller { get; private set; }
    public Groundable2D Groundable {get; private set;}
    public Wallable2D Wallable {get; private set;}
    public bool IsFemale {get; private set;}

    private static int NumFeetColors = 5;
    private SwarmController swarmController;
    private Animator animator;
    private SpriteRenderer bodySpriteRenderer;

    void Awake() {
        Controller = GetComponent<RigidbodyController2DScript>();
        Groundable = GetComponent<Groundable2D>();
        Wallable = GetComponent<Wallable2D>();
        animator = transform.Find("Feet").GetComponent<Animator>();
        bodySpriteRenderer = transform.Find("Feet/Body").GetComponent<SpriteRenderer>();
    }

    void Update() { AnimationUpdate(); }

    // sets random children components and animation parameters
    public void SetGender(bool isFemale) {
        IsFemale = isFemale;
        if (IsFemale) {
            // Random.Range with ints excludes the upper bound, so females get a sprite suffix from
            // 1 to 3, for example "117guys002", and males get 4 to 6 below.
            bodySpriteRenderer.sprite = Resources.Load<Sprite> ("googlyeye2/117guys00" + Random.Range(1, 4));
            animator.SetInteger("FeetColor", 2);
        } else {
            bodySpriteRenderer.sprite = Resources.Load<Sprite> ("googlyeye2/117guys00" + Random.Range(4, 7));
            animator.SetInteger("FeetColor", 0);
        }
    }

    // animations handled here
    void AnimationUpdate() {
        animator.SetBool("Grounded", Groundable.Grounded);
        animator.SetFloat("Speed", Mathf.Abs(rigidbody2D.velocity.x));
        if(animator.GetFloat("Speed") > 0) {
            // Playback rate follows speed as a fraction of the maximum, so moving at -3 with a
            // maximum of 6 plays the animation at half rate.
            animator.speed = animator.GetFloat("Speed") / swarmController.MaxMovementVelocity;
        } else {
            animator.speed = 1;
        }
    }

    public void SetSwarmController(SwarmController cont) {
        swarmController = cont;
    }

    public void Die() {
        swarmController.RemoveSwarmObject(this);
        Destroy(gameObject);
    }

    // kill character with a bloody death
    public void BloodyDeath() {
        StartCoroutine(DoBloodyDeath());
    }

    IEnumerator DoBloodyDeath() {
        rigidbody2D.gravityScale = 0;
        if (bodySpriteRenderer != null) {
            Destroy(bodySpriteRenderer.gameObject);
        }
        Controller.MoveLR(0);
        // It is unregistered at once so the swarm stops counting it, while the 0.6 second wait
        // lets the death animation and sound play before the object is destroyed.
        swarmController.RemoveSwarmObject(this);
        animator.SetBool("Alive", false);
        audio.Play();
        yield return new WaitForSeconds(0.6f);
        Destroy(gameObject);
    }
}
