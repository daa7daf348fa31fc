/*
 * Builds every prefab and the three scenes (splash, menu, arena) in code, with the names, parents,
 * tags, layers and field links that the game's scripts look up, then starts play. Boot resets the
 * engine and runs BuildPrefabs inside EngineLoop.Build, so no Awake fires while objects are
 * assembled. It then registers the Player and Death_Flash prefabs with PhotonNetwork and registers
 * scene builders that LoadNow calls later. The static prefab fields are shared state: BuildPrefabs
 * fills them in a fixed order because later builders, such as the player's Shooting links and the
 * arena's turrets, read the objects and Rigidbodies made earlier. Small helpers (Make, Hidden,
 * Add, Box, Ball) keep each builder to about one line per object or component.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

namespace Example
{
    /// <summary>
    /// The build's scenes and prefabs, made in code with the names, paths, tags, layers and links
    /// that the scripts look up. The art is blank placeholders.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Layer index put on the player root, both targets and each turret core; one constant
        /// keeps the three in step.
        /// </summary>
        const int Enemy = 8;
        /// <summary>
        /// Joint path from the Soldier object down to the right wrist; BuildPlayer splits it on '/'
        /// and makes one nested object per segment after Soldier, so the rifle and weapon models
        /// hang at the end of exactly this chain.
        /// </summary>
        const string Wrist = "Soldier/AnimationPuppet/globalMove01/Joints01/SpineHipsJoint/SpineAbdomenJoint/SpineChestJoint/SpineSternumJoint/r_shoulder/joint2 1/r_uparm/r_elbow/r_botarm/r_wrist";
        /// <summary>
        /// Prefabs made by BuildPrefabs and kept for later builders: player and deathFlash are
        /// registered for network instantiate, the projectiles are linked into Shooting and Turret,
        /// and deathFlash is linked into the turret parts.
        /// </summary>
        static GameObject player, deathFlash, bullet, smallBullet, enforcerBullet, slugs, hook, jumpNade, grenade, turretBullet;

        /// <summary>Resets the engine, registers scenes and prefabs, loads scene 0 and runs its first frame.</summary>
        public static void Boot()
        {
            EngineLoop.Reset();
            // A fixed seed makes UnityEngine.Random give the same sequence on each boot.
            UnityEngine.Random.InitState(1);
            Screen.width = 1280;
            Screen.height = 720;
            // Inside Build no Awake runs while the prefabs are assembled; EngineLoop.Prefab then
            // marks them, so Wake and the frame loop skip them and only their Instantiate copies
            // ever run.
            EngineLoop.Build(BuildPrefabs);
            // Registration must follow Build, since player and deathFlash stay null until
            // BuildPrefabs has run.
            PhotonNetwork.RegisterPrefab("Player", player);
            PhotonNetwork.RegisterPrefab("Death_Flash", deathFlash);
            // Scene builders run later, in LoadNow, each inside its own Build; index 0 is the
            // splash, which holds only the StartSplash script.
            EngineLoop.RegisterScene(0, "Splash", () => Make("Splash").AddComponent<StartSplash>());
            EngineLoop.RegisterScene(1, "Menu", BuildMenu);
            EngineLoop.RegisterScene(2, "Arena", BuildArena);
            // Loads the splash at once, then runs one Frame so its scripts get Start and a first
            // Update.
            EngineLoop.LoadNow(0);
            EngineLoop.Frame();
        }

        /// <summary>A prefab registered for PhotonNetwork.Instantiate, by name.</summary>
        public static GameObject Prefab(string name)
        {
            // Only the two network prefabs are known by name; any other name throws instead of
            // returning null.
            return name == "Player" ? player : name == "Death_Flash" ? deathFlash : throw new InvalidOperationException("no prefab named " + name);
        }

        /// <summary>
        /// The position is set after SetParent, so x, y and z are local to the parent, or world
        /// coordinates when there is none; rect is passed to the GameObject constructor and is set
        /// for every UI object below.
        /// </summary>
        static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool rect = false)
        {
            var go = new GameObject(name, rect);
            if (parent != null) go.transform.SetParent(parent.transform);
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        /// <summary>
        /// Returns go so calls can be nested; EngineLoop skips inactive objects for Awake and for
        /// every per-frame call until something activates them.
        /// </summary>
        static GameObject Hidden(GameObject go) { go.SetActive(false); return go; }
        static AudioClip Clip(string name) { return new AudioClip(name, 1); }

        /// <summary>
        /// set runs right after AddComponent; inside EngineLoop.Build, Wake does nothing, so the
        /// fields set here are in place before that component's Awake.
        /// </summary>
        static T Add<T>(GameObject go, Action<T> set = null) where T : Component
        {
            T c = go.AddComponent<T>();
            set?.Invoke(c);
            return c;
        }

        static void Box(GameObject go, float sx, float sy, float sz) { Add<BoxCollider>(go, b => b.size = new Vector3(sx, sy, sz)); }
        static void Ball(GameObject go, float r, bool trigger = false) { Add<SphereCollider>(go, s => { s.radius = r; s.isTrigger = trigger; }); }

        /// <summary>
        /// Each projectile gets a sphere collider of radius 0.05 and a Rigidbody; the Rigidbody is
        /// returned because Shooting and Turret hold their projectiles as Rigidbody fields.
        /// </summary>
        static Rigidbody Projectile(string name, string tag = "Untagged")
        {
            GameObject go = Make(name);
            go.tag = tag;
            Ball(go, 0.05f);
            return Add<Rigidbody>(go);
        }

        /// <summary>A bullet: a trail that is on, and a hit effect that is off until it hits.</summary>
        static GameObject Bullet<T>(string name) where T : Component
        {
            // T is the bullet script; the Trail child stays active while the Explosion Hit child
            // starts hidden, and the whole tree is marked as a prefab at the end.
            Rigidbody body = Projectile(name);
            Add<T>(body.gameObject);
            GameObject trail = Make("Trail", body.gameObject);
            Add<ParticleSystem>(trail);
            Add<Particle_Death>(trail);
            GameObject hit = Hidden(Make("Explosion Hit", body.gameObject));
            Add<ParticleSystem>(hit);
            Add<Particle_Death>(hit);
            return EngineLoop.Prefab(body.gameObject);
        }

        static void BuildPrefabs()
        {
            // A standalone particle prefab, registered by name in Boot for
            // PhotonNetwork.Instantiate and also linked into turret cores and weak points.
            deathFlash = Make("Death_Flash");
            Add<ParticleSystem>(deathFlash);
            Add<Particle_Death>(deathFlash);
            EngineLoop.Prefab(deathFlash);

            bullet = Bullet<Weapon1Bullet>("Bullet");
            smallBullet = Bullet<Weapon2Bullet>("Smallbullet");
            enforcerBullet = Bullet<Weapon5Bullet>("EnforcerBullet");
            slugs = Bullet<Weapon6Bullet>("Slugs");

            // The hook keeps Projectile's small solid sphere and gets a second sphere collider,
            // radius 0.4, as a trigger.
            hook = Projectile("Hook").gameObject;
            Ball(hook, 0.4f, true);
            Add<AudioSource>(hook);
            Add<Weapon3Bullet>(hook, w => { w.hookimpact = Clip("hookimpact"); w.grapplereel = Clip("grapplereel"); });
            // The LineRenderer and DrawLine_Grapple sit on a child, so they travel with each copy
            // of the hook.
            GameObject line = Make("Line", hook);
            Add<LineRenderer>(line);
            Add<DrawLine_Grapple>(line);
            EngineLoop.Prefab(hook);

            jumpNade = Projectile("JumpNade").gameObject;
            Add<AudioSource>(jumpNade);
            // JumpNade is the only projectile prefab given a PhotonView.
            Add<PhotonView>(jumpNade);
            Add<Jump_Nade>(jumpNade, j => j.teleport = Clip("teleport"));
            Add<ParticleSystem>(Make("Sparkles", jumpNade));
            EngineLoop.Prefab(jumpNade);

            // The explosion prefab is built before the grenade because the grenade's
            // explosionPrefab field links to it; its trigger sphere has radius 10.
            GameObject blast = Make("Explosion");
            Ball(blast, 10, true);
            Add<Grenade_Explosion>(blast);
            Add<ParticleSystem>(blast);
            Add<Particle_Death>(blast);
            EngineLoop.Prefab(blast);
            grenade = Projectile("Grenade").gameObject;
            Add<Grenade>(grenade, g => g.explosionPrefab = blast);
            Add<ParticleSystem>(Hidden(Make("PixelExplosion", grenade)));
            Add<ParticleSystem>(Hidden(Make("BOOM", grenade)));
            // A hidden trigger of radius 25 for Grenade_SplashExplosion, wider than the explosion
            // prefab's radius of 10.
            GameObject splash = Hidden(Make("Splash", grenade));
            Ball(splash, 25, true);
            Add<Grenade_SplashExplosion>(splash);
            EngineLoop.Prefab(grenade);

            // Tagged with its own name, unlike the other projectiles, which keep Untagged.
            turretBullet = Projectile("Turret_Bullet", "Turret_Bullet").gameObject;
            Add<Turret_Bullet>(turretBullet);
            EngineLoop.Prefab(turretBullet);

            // Built last because the Shooting links in BuildPlayer read the Rigidbody of every
            // projectile made above.
            player = BuildPlayer();
        }

        static GameObject BuildPlayer()
        {
            GameObject p = Make("Player");
            // The player root carries the Enemy tag and the same layer as the targets and turret
            // cores.
            p.tag = "Enemy";
            p.layer = Enemy;
            Add<CharacterController>(p);

            // Three nested UI objects: NameCanvas 2.3 above the player root, then Panel, then
            // PlayerNameTag, which holds the text, its own PhotonView and NetworkName.
            GameObject tag = Make("PlayerNameTag", Make("Panel", Make("NameCanvas", p, 0, 2.3f, 0, true), 0, 0, 0, true), 0, 0, 0, true);
            Add<Text>(tag);
            Add<PhotonView>(tag);
            Add<NetworkName>(tag);

            // MainCam starts hidden, so both third-person cameras under it are off with it; FPSCam
            // and ScopedCam start hidden too. Four cameras carry the MainCamera tag, and
            // CameraSwitch receives all four.
            GameObject mainCam = Hidden(Make("MainCam", p, 0, 0.6f));
            GameObject cam3rd = Make("Camera3rd", Make("Cam3rd", mainCam, 0.48f, 0.437f, -2.5f), 0, 0, -1);
            cam3rd.tag = "MainCamera";
            Camera third = Add<Camera>(cam3rd);
            Add<Dollycamera>(cam3rd);
            GameObject zoom = Make("Camera3rdzoom", mainCam, 0.398f, 0.214f, -0.53f);
            zoom.tag = "MainCamera";
            Camera thirdZoom = Add<Camera>(zoom);
            GameObject fps = Hidden(Make("FPSCam", p, 0, 0.7f, 0.2f));
            fps.tag = "MainCamera";
            Camera fpsCam = Add<Camera>(fps);
            Add<MotionBlur>(fps);
            Add<Motionbluroff>(fps);
            GameObject scoped = Hidden(Make("ScopedCam", p, 0, 0.7f, 0.2f));
            scoped.tag = "MainCamera";
            Camera scopedCam = Add<Camera>(scoped);
            // The UI camera with the screen effects; GlitchEffect is added disabled, and the
            // textures are blank, named only so that what GUI.DrawTexture records can be told
            // apart.
            GameObject ui = Hidden(Make("UICAM", p));
            Add<Camera>(ui);
            Add<VignetteAndChromaticAberration>(ui);
            Add<GlitchEffect>(ui, g => g.enabled = false);
            Add<CrossHairs>(ui, c => c.crosshairImage = new Texture2D(32, 32) { name = "crosshair" });
            Add<Scanline>(ui, s => s.scanLineImage = new Texture2D(4, 4) { name = "scanline" });
            GameObject music = Hidden(Make("Music", p));
            Add<AudioSource>(music);
            Add<Music>(music, m => m.songs = new[] { new AudioClip("song1", 3), new AudioClip("song2", 2) });

            // The HUD root starts hidden; Player_Controller and Shooting both receive its
            // RectTransform.
            GameObject stats = Hidden(Make("StatsPanel", p, 0, 0, 0, true));
            Add<Slider>(Make("StaminaSlider", stats, 0, 0, 0, true));
            Add<Slider>(Make("HealthSlider", stats, 0, 0, 0, true));
            Add<Text>(Make("PlayerList", Make("Tab", stats, 0, 0, 0, true), 0, 0, 0, true));
            Add<Quit>(Make("Quit", stats, 0, 0, 0, true));
            Add<Image>(Hidden(Make("HitMark", stats, 0, 0, 0, true)));
            Add<Image>(Make("Crosshairs", stats, 0, 0, 0, true));
            string[] sliders = { "Ammo1Slider_Bar1", "Ammo1Slider_Bar2", "Ammo2Slider", "Ammo3Slider", "Ammo4Slider", "Ammo5Slider", "Ammo6Slider", "Ammo7Slider" };
            int[] clips = { 30, 30, 16, 2, 2, 7, 8, 2 };
            // The lambda runs inside Add before i advances, so each slider takes its own entry: at
            // i = 2 Ammo2Slider gets maxValue 16, and at i = 3 Ammo3Slider gets 2. The two arrays
            // must stay the same length.
            for (int i = 0; i < sliders.Length; i++) Add<Slider>(Make(sliders[i], stats, 0, 0, 0, true), s => s.maxValue = clips[i]);
            GameObject chat = Hidden(Make("Chat", stats, 0, 0, 0, true));
            Add<PhotonView>(chat);
            Add<Chat_Typer>(chat);
            // The chat input starts hidden and not interactable, inside the hidden Chat object.
            GameObject field = Hidden(Make("InputField", chat, 0, 0, 0, true));
            Add<InputField>(field, f => f.interactable = false);
            Add<Text>(field);
            Add<Image>(field);

            GameObject soldier = Make("Soldier", p);
            Add<Animator>(soldier);
            Add<Soldier_Animator>(soldier);
            // Walks the joint path: the first segment names the existing Soldier and is skipped,
            // every other segment becomes a child of the previous one, and wrist ends on r_wrist.
            GameObject wrist = soldier;
            foreach (string joint in Wrist.Split('/'))
                if (joint != "Soldier") wrist = Make(joint, wrist);
            // Only the wrist is moved; the joints above it stay at their parents' origins.
            wrist.transform.localPosition = new Vector3(0.3f, 0.5f, 0.4f);
            GameObject rifle = Make("Digital_Rifle", wrist, 0, 0, 0.2f);
            Add<MeshRenderer>(rifle);
            // The muzzle is a grandchild of the wrist (wrist, rifle, muzzle); StatsPanelLinks
            // relies on that to find the wrist.
            GameObject muzzle = Make("bullet_spawn_point_Rifle", rifle, 0, 0, 0.5f);
            Add<PhotonView>(muzzle);
            Add<AudioSource>(muzzle);
            // Each call makes a visible model directly under the wrist; Shooting receives these as
            // its weapon model fields.
            Func<string, GameObject> model = name => { GameObject m = Make(name, wrist); Add<MeshRenderer>(m); return m; };
            GameObject grapple = model("Grapple");
            Add<MeshRenderer>(Make("Cube", grapple, 0, 0, 0.2f));
            // Needs muzzle, model and grapple made above; it adds Shooting, disabled like the
            // player scripts below.
            StatsPanelLinks(p, stats, muzzle, model, grapple);

            // Player_Controller, CameraSwitch and the AudioListener are added disabled, and Frame
            // calls Start and Update only on enabled behaviours, so they stay idle until enabled.
            Add<Player_Controller>(p, c =>
            {
                c.enabled = false;
                c.StatsPanel = (RectTransform)stats.transform;
                c.jump_sound = Clip("jump"); c.points_sound = Clip("points"); c.land_sound = Clip("land");
                c.dash_sound = Clip("dash"); c.walljump_sound = Clip("walljump"); c.Run = Clip("run");
                c.damageSound = Clip("damage"); c.healthLowSound = Clip("healthlow");
            });
            Add<CameraSwitch>(p, c =>
            {
                c.enabled = false;
                c.Camera3rd = third; c.Camera3rdzoom = thirdZoom; c.CameraFPS = fpsCam; c.CameraFPSScoped = scopedCam;
            });
            Add<AudioListener>(p, a => a.enabled = false);
            Add<AudioSource>(p);
            NetworkChar sync = Add<NetworkChar>(p);
            // The root view observes NetworkChar, so PhotonNetwork.Service calls its
            // OnPhotonSerializeView about ten times a second while the view is the local client's.
            // The prefab holds four PhotonViews (name tag, chat, muzzle and root), so actor 1's
            // first Player copy takes view ids 1001 to 1004, and that actor's next instantiation
            // starts at 1005.
            Add<PhotonView>(p, v => v.observed = sync);
            Add<Character_stats>(p);
            Add<Score>(p);
            return EngineLoop.Prefab(p);
        }

        static void StatsPanelLinks(GameObject p, GameObject stats, GameObject muzzle, Func<string, GameObject> model, GameObject grapple)
        {
            // muzzle.transform.parent.parent is the wrist, so Aim hangs 100 units ahead of the
            // wrist along its z axis.
            GameObject aim = Make("Aim", muzzle.transform.parent.parent.gameObject, 0, 0, 100);
            Add<Shooting>(muzzle, s =>
            {
                s.enabled = false;
                // Projectiles are linked by their Rigidbodies, taken from the prefab fields that
                // BuildPrefabs filled earlier.
                s.projectile = bullet.GetComponent<Rigidbody>(); s.Pistolbullet = smallBullet.GetComponent<Rigidbody>();
                s.Hook = hook.GetComponent<Rigidbody>(); s.JumpNade = jumpNade.GetComponent<Rigidbody>();
                s.enforcerbullet = enforcerBullet.GetComponent<Rigidbody>(); s.breacherbullet = slugs.GetComponent<Rigidbody>();
                s.Grenade = grenade.GetComponent<Rigidbody>();
                s.shoot = Clip("shoot"); s.silencedShoot = Clip("silenced"); s.shotgunShoot = Clip("shotgun");
                s.reload = Clip("reload"); s.shotgunreload = Clip("shotgunreload"); s.Pistolshoot = Clip("pistol");
                s.Pistolreload = Clip("pistolreload"); s.grappleshoot = Clip("grappleshoot"); s.grapplereload = Clip("grapplereload");
                s.nadethrow = Clip("nadethrow"); s.scopein = Clip("scopein"); s.scopeout = Clip("scopeout");
                s.StatsPanel = (RectTransform)stats.transform;
                // Each model call makes a fresh object under the wrist; the grapple is the one
                // made earlier, with its Cube child.
                s.Gun = model("Gun"); s.Combat_Sniper = model("Combat_Sniper"); s.Digital_Pistol = model("Digital_Pistol");
                s.Pistol = model("Pistol"); s.Grapple_Hook = grapple; s.Jump_Nade = model("Jump_Nade");
                s.Enforcer = model("Enforcer"); s.enforcerFPS = model("EnforcerFPS"); s.Breacher = model("Breacher");
                s.Nade = model("Nade"); s.Aim = aim;
            });
        }

        static void BuildMenu()
        {
            Add<Camera>(Make("Main Camera")).tag = "MainCamera";
            GameObject canvas = Make("Canvas", null, 0, 0, 0, true);
            Add<Canvas>(canvas);
            // Each menu is a child of the canvas with an Animator, a CanvasGroup and a Menu
            // script; the Animator rule names the IsOpen parameter and the Open and Closed states.
            Func<string, Menu> menu = name =>
            {
                GameObject m = Make(name, canvas, 0, 0, 0, true);
                Add<Animator>(m, a => a.AddRule("IsOpen", "Open", "Closed"));
                Add<CanvasGroup>(m);
                return Add<Menu>(m);
            };
            Menu main = menu("MainMenu");
            Menu options = menu("OptionsMenu");
            GameObject slider = Make("Slider", options.gameObject, 0, 0, 0, true);
            // The options slider starts at 50; UISliderNumber sits on a Text under its Handle.
            Add<Slider>(slider, s => s.value = 50);
            GameObject number = Make("Text", Make("Handle", slider, 0, 0, 0, true), 0, 0, 0, true);
            Add<Text>(number);
            Add<UISliderNumber>(number);
            // MainMenu is the current menu at start; Change_Scene and Quit share the canvas with
            // Menu_Manager.
            Add<Menu_Manager>(canvas, m => m.CurrentMenu = main);
            Add<Change_Scene>(canvas);
            Add<Quit>(canvas);
        }

        static void BuildArena()
        {
            // A 100 x 1 x 100 box centred at y = -0.5, so its top face lies at y = 0.
            GameObject ground = Make("Ground", null, 0, -0.5f, 0);
            Box(ground, 100, 1, 100);
            // Walls are tagged Map like the ground; the arguments are the position, then the box
            // size.
            Func<string, float, float, float, float, float, float, GameObject> wall = (name, x, y, z, sx, sy, sz) =>
            {
                GameObject w = Make(name, null, x, y, z);
                w.tag = "Map";
                Box(w, sx, sy, sz);
                return w;
            };
            wall("NorthWall", 0, 5, 20, 100, 10, 1);
            wall("WestWall", -40, 5, 0, 1, 10, 100);
            ground.tag = "Map";
            // Two spawn points one unit above the ground, 10 apart on x.
            Add<Spawn>(Make("Spawn1", null, 0, 1, 0));
            Add<Spawn>(Make("Spawn2", null, 10, 1, 0));
            GameObject standby = Make("StandbyCamera", null, 0, 10, -10);
            standby.tag = "MainCamera";
            Add<Camera>(standby);

            GameObject nameCanvas = Make("Name_Canvas", null, 0, 0, 0, true);
            Add<Canvas>(nameCanvas);
            GameObject entry = Make("NameEntry", nameCanvas, 0, 0, 0, true);
            Add<Text>(Make("PlayerName", entry, 0, 0, 0, true));
            Add<Typer>(entry, t => t.Name_Canvas = nameCanvas);

            GameObject scripts = Make("_SCRIPTS");
            // PlayerBase and NetworkManager both link to the name entry; the _SCRIPTS PhotonView
            // is a scene view and gets its id when PhotonNetwork.SceneLoaded numbers the views
            // after the build.
            Add<PlayerBase>(scripts, b => b.PName = entry);
            Add<PhotonView>(scripts);

            // The chat camera starts hidden under SceneCam; NetworkManager holds it along with the
            // standby camera.
            GameObject chatCamera = Hidden(Make("Chat_Camera", Make("SceneCam")));
            Add<Camera>(chatCamera);
            GameObject chat = Make("Chat", Make("StatsPanel", chatCamera, 0, 0, 0, true), 0, 0, 0, true);
            Add<Image>(chat);
            Add<PhotonView>(chat);
            Add<Chat>(chat);
            Add<Text>(Hidden(Make("ChatText", chat, 0, 0, 0, true)));
            Add<InputField>(Make("InputField", chat, 0, 0, 0, true));

            Add<NetworkManager>(Make("NetworkManager"), n => { n.standbyCamera = standby; n.chatCamera = chatCamera; n.PName = entry; });

            // Target1 heals 0 and Target2 heals 100; they are otherwise alike.
            Target(Make("Target1", null, 0, 1.5f, 10), 0);
            Target(Make("Target2", null, -10, 1.5f, 10), 100);
            // The Hornet gets turret_Speed 0 and the Turtle gets 4.
            Turret("Hornet", -20, 1, 0, 0);
            Turret("Turtle", 25, 1, -10, 4);

            GameObject walker = Make("Walker", null, -10, 1, -10);
            Add<CharacterController>(walker);
            Add<FPSWalker>(walker);
        }

        static void Target(GameObject t, float heals)
        {
            t.tag = "Enemy";
            t.layer = Enemy;
            // The target starts with a Green material; Target also receives its own Red and Green
            // materials.
            Add<MeshRenderer>(t, r => r.material = new Material("Green"));
            Box(t, 2, 3, 0.5f);
            Add<PhotonView>(t);
            Add<Target>(t, x => { x.Heals = heals; x.REDMaterialRef = new Material("Red"); x.GREENMaterialRef = new Material("Green"); });
        }

        /// <summary>A turret: the Hornet's core two levels below its root, the Turtle's three.</summary>
        static void Turret(string kind, float x, float y, float z, float speed)
        {
            GameObject root = Make(kind + "_Turret", null, x, y, z);
            // Each turret root is turned 180 degrees about y and carries a trigger sphere of
            // radius 8.
            root.transform.localRotation = Quaternion.Euler(0, 180, 0);
            Ball(root, 8, true);
            Add<AudioSource>(root);
            GameObject frame = Make(kind, root);
            // For the Turtle, Core and Weak go under an extra Shell object; for the Hornet they
            // sit directly under the frame. Shield and Rotor always sit under the frame.
            GameObject holder = kind == "Turtle" ? Make("Shell", frame) : frame;
            // Each part is tagged with the turret kind, Hornet or Turtle.
            Func<string, GameObject, float, GameObject> part = (name, parent, height) =>
            {
                GameObject g = Make(name, parent, 0, height, 0);
                g.tag = kind;
                return g;
            };
            // Only the core gets the Enemy layer and a 1.2 box collider; its Electricity particle
            // system is linked into Turret_Core.
            GameObject core = part("Core", holder, 0);
            core.layer = Enemy;
            Box(core, 1.2f, 1.2f, 1.2f);
            ParticleSystem sparks = Add<ParticleSystem>(Make("Electricity", core));
            Add<Turret_Core>(core, c => { c.Death_Flash = deathFlash; c.Electricity = sparks; });
            GameObject shield = part("Shield", frame, 1.2f);
            Ball(shield, 0.3f);
            Add<Turret_Shield>(shield);
            GameObject weak = part("Weak", holder, 1.9f);
            Ball(weak, 0.3f);
            Add<Turret_Weak>(weak, w => w.Death_Flash = deathFlash);
            // Both kinds get a Hornet_Rotor 2.5 above the frame.
            Add<Hornet_Rotor>(Make("Rotor", frame, 0, 2.5f, 0));
            GameObject body = Make("Body", root);
            GameObject muzzle = Make("bullet_spawn_point", body, 0, 0, 1.2f);
            // Turret_Turtle links the root for both kinds; the muzzle sits 1.2 ahead along the
            // Body's z axis.
            Add<Turret>(root, t =>
            {
                t.Turret_body = body; t.Turret_Turtle = root; t.bullet_spawn_point = muzzle; t.turret_Speed = speed;
                t.projectile = turretBullet.GetComponent<Rigidbody>(); t.shoot_sound = Clip("turretshot");
            });
        }
    }
}
