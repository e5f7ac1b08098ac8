// Test helper: the game scene's player side (game controller, HUD, player with camera and weapon controller) as the scene holds it,
// and weapon prefabs built from the game's weapon components (the weapon models are art).
using System;
using SolvoTix;
using SolvoTix.Mobile;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using static ZombieKiller.Tests.LevelBuilders;

namespace ZombieKiller.Tests
{
    /// <summary>
    /// Holds the objects Build creates, so tests can reach the player, HUD, camera and menu pieces
    /// without searching the hierarchy.
    /// </summary>
    public class PlayerScene
    {
        public CGameController game;
        public CPlayerController player;
        public CFPSWeaponController weapons;
        public CFPSTouchController touch;
        public CHud hud;
        public CInputController input;
        public GameObject pauseMenu;
        public Camera camera;
        public Text ammoText;
        public Slider sniperSlider;
        public CPainHUD painHud;
        public Image painImage;
    }

    public static class PlayerBuilders
    {
        /// <summary>
        /// Creates a named GameObject. With active false it is switched off before parenting, so
        /// components added later do not wake until the caller activates it. SetParent with false
        /// keeps its local position at the origin of the parent.
        /// </summary>
        private static GameObject Go(string name, Transform parent, bool active = true)
        {
            var go = new GameObject(name);
            if (!active) go.SetActive(false);
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>
        /// Adding a RectTransform replaces the object's plain Transform, so the returned rect is
        /// the object's own transform.
        /// </summary>
        private static RectTransform Rect(string name, Transform parent)
        {
            var go = Go(name, parent);
            return go.AddComponent<RectTransform>();
        }

        /// <summary>
        /// Creates a UI component on its own RectTransform object. A null parent leaves the object
        /// at the scene root.
        /// </summary>
        internal static T Ui<T>(string name, Transform parent = null) where T : Component
        {
            return Rect(name, parent).gameObject.AddComponent<T>();
        }

        // Weapon prefab as the art holds it: the weapon component, an Animator and the transforms/clips its fields name.
        public static GameObject WeaponPrefab(EWeaponId id)
        {
            // The weapon's config is looked up by id, and the prefab built here is stored back
            // into it at the end.
            var config = CSingleton<CZombieKiller>.Instance.weaponDataManager.configPlayerWeaponDic[id];
            var prefab = new GameObject(id.ToString(), true);
            prefab.AddComponent<Animator>();
            // The "Spawn" child is shared: it serves as bullet, casing and throw spawn point, the
            // throwable's weapon renderer holder, or the usable weapon reference, depending on the
            // type.
            var child = new GameObject("Spawn", true);
            child.transform.SetParent(prefab.transform, false);
            Component weapon;
            // The weapon type picks the component and the fields to fill. Any type other than
            // Projectile, Melee, Tools or Throwable falls to the usable-weapon branch.
            switch (config.WeaponType)
            {
                case EWeaponType.Projectile:
                    weapon = prefab.AddComponent<CFPSWeaponShooter>();
                    Set(weapon, "bulletSpawnpoint", child.transform);
                    // The casing spawn points field takes an array, here of one transform.
                    Set(weapon, "casingShellSpawnpoint", new[] { child.transform });
                    Set(weapon, "reloadAnimationClip", Resources.Load<AnimationClip>("Art/Reload"));
                    Set(weapon, "fireAnimationClip", Resources.Load<AnimationClip>("Art/Fire"));
                    Set(weapon, "aimFireAnimationClip", Resources.Load<AnimationClip>("Art/AimFire"));
                    var mesh = new GameObject("Mesh", true);
                    mesh.transform.SetParent(prefab.transform, false);
                    Set(weapon, "weaponMeshRenderer", mesh.AddComponent<SkinnedMeshRenderer>());
                    var flash = new GameObject("Flash", true);
                    flash.transform.SetParent(prefab.transform, false);
                    Set(weapon, "lightFlash", flash.AddComponent<Light>());
                    break;
                case EWeaponType.Melee:
                case EWeaponType.Tools:
                    // Melee and Tools share the clip set-up. The loop fills attackAnimationClip1
                    // to attackAnimationClip3 from Art/Attack1 to Art/Attack3.
                    weapon = config.WeaponType == EWeaponType.Melee ? prefab.AddComponent<CFPSWeaponMelee>() : prefab.AddComponent<CFPSWeaponTools>();
                    for (int i = 1; i <= 3; i++) Set(weapon, "attackAnimationClip" + i, Resources.Load<AnimationClip>("Art/Attack" + i));
                    break;
                case EWeaponType.Throwable:
                    weapon = prefab.AddComponent<CFPSWeaponThrowable>();
                    Set(weapon, "thrownSpawnpoint", child.transform);
                    // The hands renderer sits on the prefab root and the weapon renderer on the
                    // Spawn child, so the two are separate components.
                    Set(weapon, "meshRendererHands", prefab.AddComponent<SkinnedMeshRenderer>());
                    Set(weapon, "meshRendererWeapon", child.AddComponent<SkinnedMeshRenderer>());
                    // Each field name is built from the clip name, so "hold" fills
                    // holdAnimationClip from Art/hold. The resource path keeps the lower-case
                    // name.
                    foreach (var clip in new[] { "hold", "throw", "reload" }) Set(weapon, clip + "AnimationClip", Resources.Load<AnimationClip>("Art/" + clip));
                    break;
                default:
                    weapon = prefab.AddComponent<CFPSWeaponUsable>();
                    Set(weapon, "usableWeaponReference", child);
                    Set(weapon, "meshRendererHands", prefab.AddComponent<SkinnedMeshRenderer>());
                    Set(weapon, "useAnimationClip", Resources.Load<AnimationClip>("Art/Use"));
                    Set(weapon, "drawAnimationClip", Resources.Load<AnimationClip>("Art/Draw"));
                    break;
            }
            // The prefab is written back into the shared config, so the game finds it there. A
            // second call for the same id replaces the earlier prefab.
            config.prefabToWeapon = prefab;
            return prefab;
        }

        /// <summary>
        /// Only configs without a prefab get one, so calling this again leaves weapons built
        /// earlier, or by WeaponPrefab, in place.
        /// </summary>
        public static void WeaponPrefabs()
        {
            foreach (var config in CSingleton<CZombieKiller>.Instance.weaponDataManager.configPlayerWeaponDic.Values)
                if (config.prefabToWeapon == null) WeaponPrefab(config.WeaponID);
        }

        // Pool prefabs the weapons take from (bullet trail, impact decal, casing): art, built here.
        private static GameObject PoolPrefab<TId>(string name, object id) where TId : CPoolIdBase
        {
            // The id is taken as object so one helper serves every pool's id enum. It is written
            // into the poolId field of the given id component.
            var go = new GameObject(name, true);
            Set(go.AddComponent<TId>(), "poolId", id);
            return go;
        }

        /// <summary>
        /// Each pool's prefabs are set before Init runs, because Init is the step that sets the
        /// pools up from them.
        /// </summary>
        public static void PoolPrefabs()
        {
            var pools = CSingleton<CZombieKiller>.Instance.poolManager;
            // The bullet trail gets a TrailRenderer and a Rigidbody beside its pool id, so the
            // projectile pool's prefab carries a body.
            var trail = PoolPrefab<CProjectilePoolId>("Trail", EProjectile.Base);
            trail.AddComponent<TrailRenderer>();
            trail.AddComponent<Rigidbody>();
            Set(pools.Projectile, "prefabs", new[] { trail });
            Set(pools.Impact, "prefabs", new[] { PoolPrefab<CImpactPoolId>("Impact", (EImpact)1) });
            // The blood pool gets two prefabs, one per blood id: a stream and a fly effect.
            Set(pools.Blood, "prefabs", new[] { PoolPrefab<CBloodPoolId>("Stream", EBlood.BodyPlayer), PoolPrefab<CBloodPoolId>("Fly", EBlood.HeadshotPlayer) });
            Set(pools.Throwables, "prefabs", new[] { GrenadePrefab() });
            pools.Init(); // the game's pool set-up (CGameController.InitGame runs it)
        }

        // The grenade prefab of the throwables pool (the model is art): mesh, collider, body, flash and explosion particles.
        internal static GameObject GrenadePrefab()
        {
            // Builds a grenade prefab under the throwable pool's Grenade id, with a mesh, a
            // collider and a body.
            var grenade = PoolPrefab<CThrowablePoolId>("Grenade", EThrowable.Grenade);
            grenade.AddComponent<MeshRenderer>();
            grenade.AddComponent<MeshCollider>();
            grenade.AddComponent<Rigidbody>();
            var g = grenade.AddComponent<CGrenade>();
            Set(g, "lightFlash", grenade.AddComponent<Light>());
            // Each name serves both as the child object's name and as the CGrenade field that
            // receives its ParticleSystem.
            foreach (var f in new[] { "explosionSmokeParticles", "explosionSparksParticles", "explosionParticles", "explosionShockwaveParticles" })
            {
                var ps = new GameObject(f, true);
                ps.transform.SetParent(grenade.transform, false);
                Set(g, f, ps.AddComponent<ParticleSystem>());
            }
            return grenade;
        }

        /// <summary>
        /// Builds the scene inside-out. Each group is created inactive, wired, then activated, so
        /// its components wake with their references set. The game root is activated last, and only
        /// then is the menu manager initialised.
        /// </summary>
        public static PlayerScene Build()
        {
            var s = new PlayerScene();
            var zk = CSingleton<CZombieKiller>.Instance;
            // Game root: level controller + game controller, as the game scene holds them.
            var gameGo = Go("Game", null, false);
            gameGo.AddComponent<CLevelController>();
            gameGo.AddComponent<CEnemyManager>();
            gameGo.AddComponent<CEnemyWaveController>();
            s.game = gameGo.AddComponent<CGameController>();
            s.game.gameControlTutorial = gameGo.AddComponent<CGameControlTutorial>();
            s.input = gameGo.AddComponent<CInputController>();
            s.game.menuManager = gameGo.AddComponent<CMainGameMenuManager>();
            // The pause menu is inactive under the game root and carries the InGame_PauseMenu id.
            // It is then registered as the menu manager's only menu, with no popups.
            var pause = Go("PauseMenu", gameGo.transform, false);
            Set(pause.AddComponent<CMenuBaseZK>(), "id", EGameMenuId.InGame_PauseMenu);
            Set(pause.AddComponent<CUIPausaMenu>(), "quitButton", Ui<Button>("Quit", pause.transform));
            s.pauseMenu = pause;
            MenuTests.Register(s.game.menuManager, new CMenuBase[] { pause.GetComponent<CMenuBaseZK>() }, new CMenuPopup[0]);

            // The floor's box is centred at y -1.5 and is 1 high, so its top is at y -1.0. At 200
            // by 200 it stays under the player for any walk in these tests.
            var floor = Go("Floor", gameGo.transform);
            floor.transform.position = new Vector3(0, -1.5f, 0);
            floor.AddComponent<BoxCollider>().size = new Vector3(200, 1, 200);
            // Player: CharacterController + touch controller with a child camera, player controller, weapon controller.
            var playerGo = Go("Player", gameGo.transform);
            // The camera sits on a child of the player. Weapons, the forward marker and the weapon
            // camera are parented to it, so they turn with the view.
            var fpc = Go("FirstPersonCharacter", playerGo.transform);
            s.camera = fpc.AddComponent<Camera>();
            s.camera.fieldOfView = 50f;
            var shaker = fpc.AddComponent<CCameraShaker>();
            playerGo.AddComponent<CharacterController>();
            s.touch = playerGo.AddComponent<CFPSTouchController>();
            playerGo.AddComponent<CGAAnalyzeGameplay>();
            s.player = playerGo.AddComponent<CPlayerController>();
            var weaponsGo = Go("Weapons", fpc.transform);
            s.weapons = weaponsGo.AddComponent<CFPSWeaponController>();
            Set(s.weapons, "weaponCameraAnimator", Go("WeaponCamera", fpc.transform).AddComponent<Animator>());
            s.player.weaponController = s.weapons;
            s.player.cameraShaker = shaker;
            s.player.cameraForward = Go("Forward", fpc.transform).transform;
            s.player.head = fpc.transform;
            s.player.firstPersonCharacter = fpc.transform;
            s.player.lineRenderer = Go("Arc", playerGo.transform).AddComponent<LineRenderer>();
            s.player.throwableAimSphere = Go("AimSphere", playerGo.transform);
            s.player.throwableAimSphere.AddComponent<MeshRenderer>();
            // These player fields are private, so they are assigned through the reflection helper
            // instead of directly.
            Set(s.player, "touchController", s.touch);
            Set(s.player, "fpsCamera", s.camera);
            Set(s.player, "headAnimator", fpc.AddComponent<Animator>());
            Set(s.player, "colorCorection", fpc.AddComponent<ColorCorrectionCurves>());
            Set(s.player, "vignette", fpc.AddComponent<VignetteAndChromaticAberration>());
            Set(s.player, "bloom", fpc.AddComponent<BloomOptimized>());

            // HUD canvas.
            var canvas = Go("Canvas", gameGo.transform, false);
            canvas.AddComponent<Canvas>();
            Set(s.player, "blackScreen", Rect("BlackScreen", canvas.transform));
            // The pain HUD is kept inactive until its image, arrow prefab, arrow holder and camera
            // are set, and is activated right after.
            var pain = Go("PainHud", canvas.transform, false);
            s.painHud = pain.AddComponent<CPainHUD>();
            s.painImage = Ui<Image>("PainImage", pain.transform);
            Set(s.painHud, "painImage", s.painImage);
            Set(s.painHud, "arrowPrefab", Ui<Image>("Arrow", pain.transform).rectTransform);
            Set(s.painHud, "arrowHolder", Rect("Arrows", pain.transform));
            Set(s.painHud, "cameraTransform", fpc.transform);
            Set(s.player, "painHud", s.painHud);
            pain.SetActive(true);

            var hudGo = Go("Hud", canvas.transform, false);
            s.hud = hudGo.AddComponent<CHud>();
            s.game.hud = s.hud;
            s.hud.evaluationController = Go("Evaluation", hudGo.transform).AddComponent<CEvaluationController>();
            // The tooltip follows the same pattern: off, text and background assigned, then on.
            var tooltip = Rect("Tooltip", hudGo.transform).gameObject;
            tooltip.SetActive(false);
            s.hud.tooltipController = tooltip.AddComponent<CTooltipController>();
            Set(s.hud.tooltipController, "tooltipText", Ui<Text>("Text", tooltip.transform));
            Set(s.hud.tooltipController, "tooltipBg", Ui<Image>("Bg", tooltip.transform));
            tooltip.SetActive(true);
            var indicators = Go("Indicators", hudGo.transform, false);
            s.hud.enemyIndicatorManager = indicators.AddComponent<CEnemyIndicatorManager>();
            s.hud.enemyIndicatorManager.cam = s.camera;
            // The loop string is both the child's name and the manager field that receives the
            // finished indicator. Each indicator is activated only after its own fields are set.
            foreach (var side in new[] { "leftIndicator", "rightIndicator" })
            {
                var ind = Go(side, indicators.transform, false);
                var c = ind.AddComponent<CEnemyIndicator>();
                Set(c, "arrowAnchor", Rect("Anchor", ind.transform));
                Set(c, "indicator", Ui<Image>("Icon", ind.transform));
                Set(c, "arrow", Ui<Image>("Arrow", ind.transform));
                Set(c, "manager", s.hud.enemyIndicatorManager);
                ind.SetActive(true);
                Set(s.hud.enemyIndicatorManager, side, c);
            }
            indicators.SetActive(true);
            // crosshair with one classic crosshair of four parts
            var crossGo = Go("Crosshair", hudGo.transform, false);
            s.hud.crosshair = crossGo.AddComponent<CCrosshairControllerZK>();
            var classic = Go("Classic", crossGo.transform);
            var cross = classic.AddComponent<CCrosshair>();
            Set(cross, "type", ECrosshairType.Classic);
            // The four crosshair parts are rotated 0, 90, 180 and 270 degrees around the centre.
            var parts = new CCrosshairPart[4];
            for (int i = 0; i < 4; i++)
            {
                var part = Rect("Part" + i, classic.transform);
                part.localRotation = Quaternion.Euler(0, 0, 90 * i);
                parts[i] = part.gameObject.AddComponent<CCrosshairPart>();
            }
            Set(cross, "parts", parts);
            Set(s.hud.crosshair, "crosshairs", new CCrosshairBase[] { cross });
            crossGo.SetActive(true);

            // The health bar is inactive while its fill image is assigned, then switched on before
            // the HUD takes it.
            var health = Go("HealthBar", hudGo.transform, false);
            var bar = health.AddComponent<CProgressBar>();
            var fill = Ui<Image>("Fill", health.transform);
            Set(bar, "progressBar", fill.gameObject);
            Set(bar, "progressBarImage", fill);
            health.SetActive(true);
            Set(s.hud, "healthBar", bar);
            s.ammoText = Ui<Text>("Ammo", hudGo.transform);
            Set(s.hud, "ammoText", s.ammoText);
            Set(s.hud, "waveText", Ui<Text>("Wave", hudGo.transform));
            Set(s.hud, "timeText", Ui<Text>("Time", hudGo.transform));
            s.hud.reloadPulse = Go("ReloadPulse", hudGo.transform).AddComponent<CScaleAnimationComponent>();
            var reload = Ui<Button>("ReloadButton", hudGo.transform);
            Set(s.hud, "rectReloadButton", reload.GetComponent<RectTransform>());
            // This is the rect whose anchors and x scale the control-orientation switch mirrors.
            Set(s.hud, "rectShotButton", Ui<Button>("ShotButton", hudGo.transform).GetComponent<RectTransform>());
            Set(s.hud, "rectAmmoBlock", Rect("AmmoBlock", hudGo.transform));
            Set(s.hud, "rectTutorialReloadText", Rect("TutReload", hudGo.transform));
            Set(s.hud, "rectTutorialShotText", Rect("TutShot", hudGo.transform));
            Set(s.hud, "rectTutorialAimZoneText", Rect("TutAimText", hudGo.transform));
            Set(s.hud, "rectTutorialAimZone", Rect("TutAimZone", hudGo.transform));
            Set(s.hud, "blackScreenAds", Ui<Image>("AdsBlack", hudGo.transform));
            Set(s.hud, "blackScreenTutorialCutscene", Go("TutBlack", hudGo.transform));

            // quick bar
            var quickBarHolder = Rect("QuickBarHolder", hudGo.transform);
            Set(s.hud, "rectQuickBarHolder", quickBarHolder);
            var qbGo = Go("QuickBar", quickBarHolder, false);
            s.hud.gameQuickBar = qbGo.AddComponent<CGameQuickBar>();
            var content = Rect("Content", qbGo.transform);
            Set(s.hud.gameQuickBar, "rectContent", content);
            Set(s.hud.gameQuickBar, "rectQuickBar", qbGo.AddComponent<RectTransform>());
            Set(s.hud.gameQuickBar, "viewportImage", Ui<Image>("Viewport", qbGo.transform));
            Set(s.hud.gameQuickBar, "leftBorderImage", Ui<Image>("Left", qbGo.transform));
            Set(s.hud.gameQuickBar, "rightBorderImage", Ui<Image>("Right", qbGo.transform));
            Set(s.hud.gameQuickBar, "defaultSprite", Resources.Load<Sprite>("Art/DefaultGun"));
            // The button template is a separate root object, not under the bar. The bar takes it
            // as defaultQuickBarElement, and it points back to the bar.
            var elem = new GameObject("QuickBarButton", true);
            elem.AddComponent<RectTransform>();
            elem.AddComponent<Image>();
            var qbb = elem.AddComponent<CQuickBarButton>();
            Set(qbb, "button", elem.AddComponent<Button>());
            foreach (var n in new[] { "buttonImage", "buttonHighlight", "textBg" })
            {
                var c = new GameObject(n, true);
                c.transform.SetParent(elem.transform, false);
                Set(qbb, n, c.AddComponent<Image>());
            }
            var txt = new GameObject("Count", true);
            txt.transform.SetParent(elem.transform, false);
            Set(qbb, "textNumOfItems", txt.AddComponent<Text>());
            Set(qbb, "quickBar", s.hud.gameQuickBar);
            Set(s.hud.gameQuickBar, "defaultQuickBarElement", qbb);
            qbGo.SetActive(true);

            // sniper slider
            var sliderRect = Rect("SniperSlider", hudGo.transform);
            Set(s.hud, "rectSniperSlider", sliderRect);
            // The sniper slider object is switched off before its controller is added, so the
            // controller does not wake before its slider, images and scope view are set.
            sliderRect.gameObject.SetActive(false);
            s.hud.sniperModeSliderController = sliderRect.gameObject.AddComponent<CSniperModeSlider>();
            s.sniperSlider = Ui<Slider>("Slider", sliderRect);
            Set(s.hud.sniperModeSliderController, "slider", s.sniperSlider);
            Set(s.hud.sniperModeSliderController, "sliderBackground", Ui<Image>("Bg", sliderRect));
            Set(s.hud.sniperModeSliderController, "sliderHandleImage", Ui<Image>("Handle", sliderRect));
            Set(s.hud.sniperModeSliderController, "sniperViewImages", new[] { Ui<Image>("Scope", hudGo.transform) });
            // The HUD is activated before the canvas, so all its children are ready when the
            // canvas comes on.
            hudGo.SetActive(true);
            canvas.SetActive(true);

            // The game controller's player, camera and touch references are set before the root is
            // activated.
            s.game.playerController = s.player;
            s.game.fpsCamera = s.camera;
            s.game.fpsTouchController = s.touch;
            gameGo.SetActive(true);
            // Init runs after activation, once the pause menu registered above is live.
            s.game.menuManager.Init();
            return s;
        }
    }
}
