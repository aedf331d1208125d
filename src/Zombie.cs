/*
 * Zombie that stands with its ragdoll frozen and idle animations running until KillZombie is
 * called, from its own trigger or elsewhere. Armor may absorb a hit by breaking off; otherwise the
 * body turns into a ragdoll, is pushed by the hit force, gets bloody clothes, leaves
 * ZombieManager, may add score by kind of kill, and loses its collider and this component. Kills
 * are refused for half a second after waking unless the caller overrides it.
 */
using System.Collections;
using UnityEngine;

public class Zombie : MonoBehaviour
{
    private const string bloodyAnim = "Bloody";
    private const string idleAnim = "Idle";
    private const float killDelayTime = 0.5f;

    public GameObject spatterEffect;
    public GameObject headSprite;
    public GameObject torsoSprite;
    public HingeJoint headJoint;
    public HingeJoint[] bodyJoints;

    public ZombieBloodySprite[] bloodyClothes;

    public ZombieHead zombieHead;

    private bool killStarted;
    public NeckFountain bloodParticle;

    private float killEnabledTime;

    public bool hasArmor;
    public Rigidbody[] armor;
    public Rigidbody helmet;
    public GameObject staticArmor;

    public UnitySpriteAnimate headAnim;
    public UnitySpriteAnimate torsoAnim;


    void Awake()
    {
        killEnabledTime = Time.time + killDelayTime;

        // Loose armor pieces stay hidden until BreakStaticArmor releases them.
        if (hasArmor)
        {
            foreach (Rigidbody r in armor)
            {
                r.gameObject.active = false;
            }
        }
    }

    IEnumerator Start()
    {
        Vector3 pos = transform.position;
        pos.z = -0.1f;
        transform.position = pos;

        killStarted = false;

        // Registered here and removed in KillZombie once the kill starts.
        ZombieManager.AddZombie(gameObject);

        // by default, ragdoll is disabled
        EnableRagdoll(false);

        // A random wait of up to 1.2 seconds starts each zombie's animations at a different
        // moment.
        float animDelay = Random.Range(0f, 1.2f);
        yield return new WaitForSeconds(animDelay);
        if (headAnim)
            headAnim.PlayAnim();

        if (torsoAnim)
            torsoAnim.PlayAnim();
    }

    public void EnableRagdoll(bool yes)
    {
        // GetComponentsInChildren includes this object's own body, which is skipped so only the
        // limbs switch between kinematic and simulated.
        Rigidbody[] rigidBodys = GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody rb in rigidBodys)
        {
            if (rb != rigidbody)
                rb.isKinematic = !yes;
        }
    }

    void OnTriggerEnter(Collider c)
    {
        // Layers 8, 10 and 14 never hurt a zombie, and any other object needs a rigidbody; its
        // speed becomes the force magnitude.
        if (c.gameObject.layer != 8 && c.gameObject.layer != 14 && c.gameObject.layer != 10)
        {
            bool projectileKill = true;

            if (c.gameObject.layer != 9)
                projectileKill = false;

            // The fifth argument, headShot, is false; only a projectile (layer 9) makes a projectile kill.
            if (c.gameObject.rigidbody)
                KillZombie(false, c.gameObject.rigidbody.velocity.magnitude, c.gameObject.rigidbody.velocity.normalized, collider.ClosestPointOnBounds(c.transform.position), false, projectileKill);
        }
    }

    void BreakStaticArmor(float power, Vector3 explosionPos)
    {
        // The static armor's active flag makes the break happen once; later calls do nothing.
        if (staticArmor.active)
        {
            staticArmor.active = false;

            foreach (Rigidbody r in armor)
            {
                r.gameObject.active = true;
                r.isKinematic = false;
                r.transform.parent = null;
                // Pieces are unparented first so they fly free of the body; the force uses radius
                // 2 and upward modifier 0.7.
                r.AddExplosionForce(power, explosionPos, 2f, 0.7f);
                
            }
        }
    }

    /// <summary>
    /// Returns false when the hit is refused or absorbed by armor, and true otherwise, including
    /// calls made after the kill has already started.
    /// </summary>
    public bool KillZombie(bool fromAirStrike, float forceMag, Vector3 forceDir, Vector3 explosionPos, bool headShot=false, bool projectileKill=false, bool overrideKillTime=false, bool explosion=false)
    {
        if (!overrideKillTime && Time.time < killEnabledTime)
        {
            return false;
        }

        // An air strike strips both helmet and static armor and clears hasArmor, so the armor
        // checks below are skipped and the kill goes through.
        if (fromAirStrike && hasArmor)
        {
            // Forces scale by 15, so a hit speed of 4 gives an explosion force of 60.
            float power = forceMag * 15;
            helmet.isKinematic = false;
            helmet.transform.parent = null;
            helmet.AddExplosionForce(power, explosionPos, 2f, 0.5f);
            BreakStaticArmor(power, explosionPos);
            hasArmor = false;
        }
        
        // With armor on, a direct hit costs armor first: a head shot with the helmet on knocks
        // only the helmet off, a later head shot breaks the static armor and kills, and a body hit
        // breaks the static armor if present and otherwise kills. hasArmor stays true here.
        if (hasArmor && !explosion)
        {
           
            float power = forceMag * 15;

            if (headShot)
            {
                // head shot and helmet is still on, so knock helmet off
                if (helmet.isKinematic)
                {
                    helmet.isKinematic = false;
                    helmet.transform.parent = null;
                    helmet.AddExplosionForce(power, explosionPos, 2f, 0.5f);
                    SoundManager.PlaySoundFX(helmet.gameObject);
                    return false;
                }
                BreakStaticArmor(power, explosionPos);              
            }
            else
            {
                // not a head shot
                if (staticArmor.active)
                {
                    BreakStaticArmor(power, explosionPos);
                    SoundManager.PlaySoundFX(helmet.gameObject); 
                    return false;
                }
            }
        }

        // An explosion breaks any remaining static armor but never stops the kill.
        if (hasArmor && explosion)
        {
            float power = forceMag * 15;
            BreakStaticArmor(power, explosionPos);        
        }

        // killStarted makes the death effects, scoring and removal run only once even if several
        // hits arrive.
        if (!killStarted)
        {
          
            killStarted = true;

            EnableRagdoll(true);
            Instantiate(spatterEffect, explosionPos, Quaternion.identity);

            float power = forceMag * 15;
            // Force goes to every body in the hierarchy, the root's included, at the hit point.
            Rigidbody[] rigidBodys = GetComponentsInChildren<Rigidbody>();
            foreach (Rigidbody rb in rigidBodys)
            {
                rb.AddForceAtPosition(forceDir * power, explosionPos);
            }

            if (headAnim)
                headAnim.StopAnim();

            if (torsoAnim)
                torsoAnim.StopAnim();

            // make clothing bloody
            foreach (ZombieBloodySprite z in bloodyClothes)
            {
                z.ShowBloodyVersion();
            }

            ZombieManager.RemoveZombie(gameObject);

            // play audio
            if (fromAirStrike)
            {
                // Air strike kills play a sound and add no score here.
                SoundManager.PlaySoundFX(gameObject);
            }
            else if (headShot && projectileKill)
            {

                // play audio clip attached to the head object. otherwise audio destory
                // pre maturely due to physics creating weird velocity on the rigidbody (it some time goes neagative for some reason
                // i could set clip priority to high and it still gets killed off and no longer audible.
                SoundManager.PlaySoundFX(headSprite);

                // only remove head and play blood effect when projectile hits head
                Destroy(headJoint);

                if (bloodParticle)
                    bloodParticle.PlayParticleEffect();

                // headshot gives increased score.
                ScoreManager.AddToScore(Prefs.SCORE_ZOMBIE_HEADSHOT, explosionPos, true);
            }
            else if (!projectileKill)
            {
                // destory head if air strike explosion get there
                if (headShot)
                {
                    Destroy(headJoint);
                    if (bloodParticle)
                        bloodParticle.PlayParticleEffect();
                }

                SoundManager.PlaySoundFX(gameObject);

                // air strike shots get more score
                ScoreManager.AddToScore(Prefs.SCORE_ZOMBIE_OBJECTHIT, explosionPos, true);
            }
            else
            {
                //play audio sound for all hit zombies               
                SoundManager.PlaySoundFX(gameObject);
                // Remaining case: a projectile hit that is not a head shot earns the base zombie
                // score.
                ScoreManager.AddToScore(Prefs.SCORE_ZOMBIE, explosionPos, true);
            }


            if (zombieHead)
                Destroy(zombieHead.gameObject);

            // remove collider so any further check does not detect this zombie
            Destroy(collider);
            
            // From the next frame this component gets no more triggers, while the ragdoll stays in
            // the scene.
            Destroy(this);
        }
        
        return true;
    }

    public void DehingeBody(int odds)
    {
        for (int i = 0; i < bodyJoints.Length; i++)
        {
            // Int bounds give 0 to 4, so each joint breaks independently with chance (odds+1)/5:
            // odds 0 gives 1 in 5, odds 4 or more breaks every joint, and negative odds break
            // none.
            int r = UnityEngine.Random.Range(0, 5);

            if (r <= odds)
            {
                Destroy(bodyJoints[i]);
            }
        }
    }
}
