// The prefabs that the level data and the scripts load by name: blank placeholders carrying their
// scripts, colliders, bodies and wiring. Sizes are in world units (the camera shows 30 by 20).
using System.Linq;
using UnityEngine;
using static Scenes;

/// <summary>
/// Builds each prefab through a setup action handed to Host.RegisterPrefab under the name it is
/// loaded by. Scenes.Register calls Register before it registers any scene, and the helpers Obj,
/// Sound and Fill come from Scenes through the static import.
/// </summary>
public static class Prefabs
{
    /// <summary>
    /// Looks a registered prefab up by name, so one prefab can be wired into another, as the bomb's
    /// explosion and shrapnel are.
    /// </summary>
    private static GameObject P(string path) { return Host.Prefab(path); }

    /// <summary>
    /// The collider is always 1 deep in z, since every object here sits at z 0 and only the x and y
    /// sizes vary; trigger defaults to false, so colliders are solid unless asked.
    /// </summary>
    private static BoxCollider Box(GameObject go, float w, float h, bool trigger = false)
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(w, h, 1);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// With the defaults the body is dynamic and falls: the barrel's Body(go, 2) keeps both, while
    /// a moving platform passes (1, true, false) for a kinematic body without gravity.
    /// </summary>
    private static Rigidbody Body(GameObject go, float mass, bool kinematic = false, bool gravity = true)
    {
        var body = go.AddComponent<Rigidbody>();
        body.mass = mass;
        body.isKinematic = kinematic;
        body.useGravity = gravity;
        return body;
    }

    /// <summary>
    /// Sets the world position at z 0 and hands the same object back, so it can wrap Obj in one
    /// expression.
    /// </summary>
    private static GameObject At(GameObject go, float x, float y)
    {
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    public static void Register()
    {
        // These effect and menu prefabs get an empty setup, so loading one yields a bare object
        // with nothing added.
        foreach (var name in new[] { "Spatter", "CrateBreak", "MirrorBreak", "Shrapnel", "MenuButtonsAndroid" })
        {
            Host.RegisterPrefab(name, go => { });
        }
        foreach (var name in new[] { "Bounce", "IntroSound", "ScoreSound" })
        {
            // Each sound prefab carries an AudioSource with a blank clip and a SoundPrefab script.
            Host.RegisterPrefab(name, go => { Sound(go); go.AddComponent<SoundPrefab>(); });
        }
        Host.RegisterPrefab("Explosion", go =>
        {
            var usa = Fill(go.AddComponent<UnitySpriteAnimate>());
            usa.spriteRenderer = go.AddComponent<SpriteRenderer>();
            go.AddComponent<Explosion>().usa = usa;
        });
        // Five prefabs, Points250 through Points3000, that differ only in their names.
        foreach (int points in new[] { 250, 1000, 1500, 2000, 3000 })
        {
            Host.RegisterPrefab("Points" + points, go => go.AddComponent<PointsDisplay>());
        }
        Host.RegisterPrefab("Background", go => Fill(go.AddComponent<ScaleLevelBackground>()));
        Host.RegisterPrefab("MenuBackground", go =>
        {
            go.AddComponent<ScaleBackground>();
            Fill(go.AddComponent<Windmill>());
            // The cloud is a child of the menu background, with a body that is not kinematic and
            // has no gravity, plus the Drifter script.
            Body(Obj("Cloud", go), 1, false, false).gameObject.AddComponent<Drifter>();
        });
        Host.RegisterPrefab("Bomb", go =>
        {
            Sound(go);
            var bomb = go.AddComponent<AirStrikeBomb>();
            bomb.explosion = P("Explosion");
            bomb.shrapnal = P("Shrapnel");
        });

        Projectiles();
        Zombies();
        LevelObjects();
    }

    private static void Projectiles()
    {
        // Only the grenade is given gravity. The plain Projectile is registered first because the
        // next line looks it up at once, to serve as the pellet of buck shot and the piece of a
        // split shot.
        Projectile(typeof(Projectile), 20, false);
        Projectile(typeof(ProjectileCannonBall), 50, false);
        Projectile(typeof(ProjectileLaser), 20, false);
        var bullet = P("Projectile").GetComponent<Projectile>();
        Projectile(typeof(ProjectileGrenade), 15, true, p => ((ProjectileGrenade)p).explosion = P("Explosion"));
        Projectile(typeof(ProjectileBuck), 20, false, p => ((ProjectileBuck)p).projectilePrefab = bullet);
        Projectile(typeof(ProjectileSplit), 20, false, p => ((ProjectileSplit)p).splitProjectile = bullet);
    }

    private static void Projectile(System.Type kind, float mass, bool gravity, System.Action<Projectile> setup = null)
    {
        // Each kind also gets an empty companion prefab named after its type, such as
        // "ProjectileLaserImage".
        Host.RegisterPrefab(kind.Name + "Image", go => { });
        Host.RegisterPrefab(kind.Name, go =>
        {
            // Layer 9 is the layer that Scenes.Register makes ignore collisions with itself, so
            // projectiles pass through one another.
            go.layer = 9;
            Box(go, 0.4f, 0.4f);
            Body(go, mass, false, gravity);
            Sound(go);
            var projectile = (Projectile)go.AddComponent(kind);
            projectile.bouncePrefab = P("Bounce");
            // The setup runs before Fill, so the fields it sets are no longer null and Fill leaves
            // them, creating children only for the fields still unset.
            setup?.Invoke(projectile);
            Fill(projectile);
        });
    }

    /// <summary>A zombie stands 2.4 high about its centre, its head above: a trigger for the body
    /// (layer 10, or 14 for a walker), one for the head, and ragdoll parts on layer 8.</summary>
    private static void MakeZombie<T>(string name, int layer, bool armour) where T : Zombie
    {
        Host.RegisterPrefab(name, go =>
        {
            // Only the body trigger takes the layer passed in; the head trigger and the ragdoll
            // parts set their own layers.
            go.layer = layer;
            // Centred on the root, the 1.2 by 2.4 body trigger spans y -1.2 to 1.2.
            Box(go, 1.2f, 2.4f, true);
            // Kinematic and without gravity, so the root itself does not fall.
            Body(go, 1, true, false);
            Sound(go);
            go.AddComponent<LevelSaveable>();
            var zombie = go.AddComponent<T>();
            zombie.spatterEffect = P("Spatter");
            // With the root at the origin, the 0.7 head centred at 1.65 spans 1.3 to 2.0, above
            // the body trigger; the torso at 0.5 spans -0.1 to 1.1 and the legs at -0.7 span -1.2
            // to -0.2.
            var head = Part(go, "Head", 1.65f, 0.7f, 0.7f);
            var torso = Part(go, "Torso", 0.5f, 0.8f, 1.2f);
            var legs = Part(go, "Legs", -0.7f, 0.6f, 1);
            Sound(head);
            zombie.headSprite = head;
            zombie.torsoSprite = torso;
            zombie.headJoint = head.AddComponent<HingeJoint>();
            // The legs carry the only body joint; the head has its own joint in headJoint.
            zombie.bodyJoints = new[] { legs.AddComponent<HingeJoint>() };
            zombie.bloodyClothes = new[] { Fill(torso.AddComponent<ZombieBloodySprite>()) };
            zombie.headAnim = Animation(head);
            zombie.torsoAnim = Animation(torso);
            // The head trigger goes on layer 10 for every kind, the walker included, at the head's
            // height, and at 1 by 0.9 its box is larger than the 0.7 head part.
            var headTrigger = At(Obj("HeadTrigger", go, 10), 0, 1.65f);
            Box(headTrigger, 1, 0.9f, true);
            zombie.zombieHead = headTrigger.AddComponent<ZombieHead>();
            zombie.bloodParticle = Obj("NeckFountain", go).AddComponent<NeckFountain>();
            zombie.bloodParticle.gameObject.AddComponent<ParticleSystem>();
            zombie.hasArmor = armour;
            if (armour)
            {
                // Armour adds a helmet at 2.1, just above the head, a static armour object at 0.5
                // and two loose pieces at 0.7 and 0.2; the bodies are taken from what Part added.
                zombie.helmet = Part(go, "Helmet", 2.1f, 0.8f, 0.3f).GetComponent<Rigidbody>();
                Sound(zombie.helmet.gameObject);
                zombie.staticArmor = At(Obj("StaticArmor", go), 0, 0.5f);
                zombie.armor = new[] { Part(go, "ArmorPiece1", 0.7f, 0.5f, 0.5f), Part(go, "ArmorPiece2", 0.2f, 0.5f, 0.5f) }
                    .Select(p => p.GetComponent<Rigidbody>()).ToArray();
            }
            else
            {
                // Without armour the array is empty rather than null, so the field is set either
                // way.
                zombie.armor = new Rigidbody[0];
            }
        });
    }

    /// <summary>
    /// Every part is a child on layer 8 with a collider, a kinematic body that keeps gravity on and
    /// an empty SpriteRenderer; it is returned so callers can add joints and scripts to it.
    /// </summary>
    private static GameObject Part(GameObject zombie, string name, float y, float w, float h)
    {
        var part = At(Obj(name, zombie, 8), 0, y);
        Box(part, w, h);
        Body(part, 1, true);
        part.AddComponent<SpriteRenderer>();
        return part;
    }

    /// <summary>
    /// Uses the SpriteRenderer that Part added, so it only finds one on an object Part made; the
    /// animation loops and the rest is filled.
    /// </summary>
    private static UnitySpriteAnimate Animation(GameObject part)
    {
        var anim = part.AddComponent<UnitySpriteAnimate>();
        anim.spriteRenderer = part.GetComponent<SpriteRenderer>();
        anim.loop = true;
        return Fill(anim);
    }

    /// <summary>
    /// Only the walker uses layer 14; ZombieArmor is the plain Zombie type with armour switched on.
    /// </summary>
    private static void Zombies()
    {
        MakeZombie<Zombie>("Zombie", 10, false);
        MakeZombie<Zombie>("ZombieArmor", 10, true);
        MakeZombie<ZombieBat>("ZombieBat", 10, false);
        MakeZombie<ZombieWalk>("ZombieWalk", 14, false);
    }

    private static void LevelObjects()
    {
        // The wall keeps the collider's default size instead of going through Box.
        Host.RegisterPrefab("Wall", go => { go.AddComponent<BoxCollider>(); go.AddComponent<LevelBoxCollider>(); });
        Host.RegisterPrefab("Crate", go =>
        {
            // The plain crate gets no body, so it stays in place, while CrateBreakable below has a
            // dynamic body of mass 1.
            Box(go, 1.5f, 1.5f);
            Sound(go);
            go.AddComponent<LevelSaveable>();
            go.AddComponent<Crate>();
            go.AddComponent<SoundOnProjectile>();
        });
        Host.RegisterPrefab("CrateBreakable", go =>
        {
            Box(go, 1.5f, 1.5f);
            Body(go, 1);
            go.AddComponent<LevelSaveable>();
            go.AddComponent<CrateBreakable>().breakParticlePrefab = P("CrateBreak");
        });
        Host.RegisterPrefab("Barrel", go =>
        {
            Box(go, 1, 1.4f);
            // At mass 2, the barrel is heavier than the other level objects that get a body.
            Body(go, 2);
            Sound(go);
            go.AddComponent<LevelSaveable>();
            go.AddComponent<Barrel>().explosion = P("Explosion");
        });
        Host.RegisterPrefab("Mirror", go =>
        {
            // A thin 0.3 by 3 slab with no body.
            Box(go, 0.3f, 3);
            go.AddComponent<LevelSaveable>();
            go.AddComponent<Mirror>().explosion = P("MirrorBreak");
        });
        Host.RegisterPrefab("Magnet", go => go.AddComponent<Magnet>());
        Host.RegisterPrefab("MovingPlatform", go =>
        {
            Box(go, 4, 0.5f);
            Body(go, 1, true, false);
            // The second position is a child transform of the platform.
            go.AddComponent<MovingPlatform>().position2 = Obj("position2", go).transform;
        });
        Host.RegisterPrefab("TriggerMovingPlatform", go =>
        {
            Box(go, 4, 0.5f);
            Body(go, 1, true, false);
            var platform = go.AddComponent<TriggerMovingPlatform>();
            platform.position2 = Obj("position2", go).transform;
            // The switch is a 1 by 1 trigger child, and the two scripts point at each other;
            // trigPlatform is set before Fill, so Fill leaves it.
            var trigger = Obj("Switch", go).AddComponent<TriggerMovingPlatformTrig>();
            Box(trigger.gameObject, 1, 1, true);
            trigger.trigPlatform = platform;
            platform.trigger = Fill(trigger);
        });
    }
}
