/*
 * Exercises the shared game library through small subclasses that fill in its abstract parts.
 * These are a graphics settings set with one video data set, a key map with one button, one key
 * axis and one mouse axis, a bullet that records its hits, and a mouse look driven by public
 * fields. The test class hooks Unity's log callback in its constructor to sort error messages from
 * the rest. Its Dispose unhooks the callback and deletes the Config folder through ConfigDir. The
 * tests cover settings apply, save and reload as JSON, key rebinding and saving, a growable array
 * queue and stack, string building, tuples, profilers, projectile flight, and mouse look clamping
 * and recoil.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SolvoTix;
using UnityEngine;
using UnityEngine.Profiling;
using Xunit;

namespace ZombieKiller.Tests
{
    // What a PC game would write on top of the library: its settings set, key map, bullet and mouse look.
    [Serializable]
    public class LibGraphics : CSettingsWrapper<LibGraphics>
    {
        /// <summary>
        /// The only data set; GetDataSets hands it to the base class, which applies and saves it
        /// with the rest.
        /// </summary>
        public CSettingsDataVideoBase Video = new CSettingsDataVideoBase();
        protected override CSettingsDataBase[] GetDataSets() => new CSettingsDataBase[] { Video };
        /// <summary>
        /// Copies the given settings into this instance first, so ApplyAll works on the passed
        /// values.
        /// </summary>
        public override void Apply(LibGraphics pCurrentSettings) { Clone(pCurrentSettings); ApplyAll(); }
        public override void Clone(LibGraphics pFrom)
        {
            // The video data is cloned, not shared, so later edits to the source do not reach this
            // copy. settingsDataBases is then rebuilt, because the earlier array would still hold
            // the old Video object.
            Video = (CSettingsDataVideoBase)pFrom.Video.Clone();
            settingsDataBases = GetDataSets();
        }
    }

    public class LibInput : CInputBase<CInputData, CInputDataSerializer>
    {
        /// <summary>
        /// Action ids used both for the default bindings and for the lookups in the tests.
        /// </summary>
        public const int Jump = 0, Move = 1, Look = 2;
        /// <summary>
        /// Sensitivity bounds: the test sets 50 and reads back 10 after reloading, so stored values
        /// are clamped to this range.
        /// </summary>
        public override float GetMinSensitivity() => 0.1f;
        public override float GetMaxSensitivity() => 10f;
        /// <summary>
        /// Called per input type, and each type adds only its own default: Space for Jump, A and D
        /// for Move, and the Mouse X axis for Look.
        /// </summary>
        protected override void SetupDefaults(EInputType pType)
        {
            if (pType == EInputType.Buttons) AddButton(Jump, KeyCode.Space);
            if (pType == EInputType.Axis) AddAxis(Move, KeyCode.A, KeyCode.D);
            if (pType == EInputType.UnityAxis) AddUnityAxis(Look, "Mouse X");
        }
    }

    public class LibBullet : CProjectileBase<Transform>
    {
        /// <summary>
        /// Holds every transform the bullet hit, in hit order.
        /// </summary>
        public readonly List<Transform> hits = new List<Transform>();
        public bool destroyed;
        protected override bool DoHit(RaycastHit pHit, bool pFrontHit) { hits.Add(pHit.transform); return true; }
        /// <summary>
        /// Only sets a flag, so the test can see when the base class ends the projectile.
        /// </summary>
        protected override void DestroyProjectile() { destroyed = true; }
    }

    public class LibMouseLook : CMouseLookBase
    {
        public Transform cam;
        public bool focus, locked, invert;
        public float mouseX, mouseY;
        protected override Transform GetCameraTransform() => cam;
        protected override void LockCursor() { locked = true; }
        /// <summary>
        /// Sensitivity is fixed at 1, so the turn per frame depends only on mouseX and mouseY.
        /// </summary>
        protected override SInputData GetInput() => new SInputData
        { FocusKey = focus, LockCursor = locked, MouseInvert = invert, MouseX = mouseX, MouseY = mouseY, Sensitivity = 1f };
    }

    public class LibraryTests : WorldTest, IDisposable
    {
        /// <summary>
        /// Deletes the Config folder and its contents and returns the folder's path; the folder
        /// itself is not recreated here.
        /// </summary>
        private static string ConfigDir()
        {
            string dir = Path.Combine(Application.dataPath, "Config");
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            return dir;
        }

        private readonly List<string> errors = new List<string>(), logs = new List<string>();

        public LibraryTests()
        {
            Application.logMessageReceived += OnLog;
        }

        /// <summary>
        /// Error messages go to errors and every other type to logs, including warnings and
        /// exceptions.
        /// </summary>
        private void OnLog(string condition, string stackTrace, LogType type)
        {
            (type == LogType.Error ? errors : logs).Add(condition);
        }

        /// <summary>
        /// Explicit implementation, so the bare Dispose() call inside resolves to the inherited
        /// public Dispose instead of recursing into this one.
        /// </summary>
        void IDisposable.Dispose()
        {
            Application.logMessageReceived -= OnLog;
            ConfigDir();
            Dispose();
        }

        [Fact]
        public void Graphics_settings_apply_save_as_json_and_load_on_the_next_start()
        {
            // ConfigDir removes any earlier file first, so Init finds none.
            string file = Path.Combine(ConfigDir(), "Graphics.json");
            var settings = new CSettings<LibGraphics>();
            settings.Init(); // no file yet: defaults for a 2 GB card, applied and saved
            Assert.True(File.Exists(file));
            Assert.Equal(CSettingsDataVideoBase.EShadowsQuality.Ultra, settings.SettingsData.Video.Shadows);
            // With the Ultra defaults, Unity gets 15 pixel lights, a shadow distance of 200 and
            // full-size textures, and the screen is set to 1920 wide.
            Assert.Equal(15, QualitySettings.pixelLightCount);
            Assert.Equal(200f, QualitySettings.shadowDistance);
            Assert.Equal(0, QualitySettings.masterTextureLimit);
            Assert.Equal(1920, Screen.width);

            LibGraphics applied = null;
            // OnApply receives the instance being applied; the test expects that to be
            // SettingsData itself, not a copy.
            settings.OnApply += s => applied = s;
            // Edits go to CurrentChanges and only reach Unity when ApplyChanges is called.
            settings.CurrentChanges.Video.Shadows = CSettingsDataVideoBase.EShadowsQuality.None;
            settings.CurrentChanges.Video.SetResolution(1280, 720);
            settings.ApplyChanges();
            Assert.Same(settings.SettingsData, applied);
            Assert.Equal(ShadowQuality.Disable, QualitySettings.shadows);
            Assert.Equal(1280, Screen.width);

            // DiscardChanges drops this unapplied lights edit, so CurrentChanges returns to the
            // applied Ultra value.
            settings.CurrentChanges.Video.Lights = CSettingsDataVideoBase.ELightsQuality.None;
            settings.DiscardChanges();
            Assert.Equal(CSettingsDataVideoBase.ELightsQuality.Ultra, settings.CurrentChanges.Video.Lights);

            // Unity's shadows are changed by hand so the next Init has to set them back from the
            // saved file.
            QualitySettings.shadows = ShadowQuality.All;
            var next = new CSettings<LibGraphics>();
            next.Init();
            Assert.Equal(CSettingsDataVideoBase.EShadowsQuality.None, next.CurrentChanges.Video.Shadows);
            Assert.Equal(ShadowQuality.Disable, QualitySettings.shadows);
            Assert.Equal(720, next.SettingsData.Video.Height);

            // An unparseable file makes Init log one error, fall back to defaults and rewrite the
            // file. The file then holds the default shadow value as it is serialised.
            File.WriteAllText(file, "{broken");
            var broken = new CSettings<LibGraphics>();
            broken.Init(); // unreadable file: error logged, defaults applied and saved again
            // No earlier step of this test logged an error, so the single error is the broken
            // file's.
            Assert.Single(errors);
            Assert.Equal(1920, Screen.width);
            Assert.Contains("\"Shadows\":4", File.ReadAllText(file));
            AssertNoExceptions();
        }

        [Fact]
        public void Key_bindings_read_keys_and_axes_rebind_discard_and_persist()
        {
            // Deletes the Config folder so there is no saved key map.
            ConfigDir();
            // Clears keys and axes left set by other tests.
            Input.Reset();
            var input = new LibInput();
            input.Init(); // no Input.json: error logged, defaults written
            Assert.Single(errors);

            // Space pressed in this frame makes GetKeyDown and GetKey true and GetKeyUp false. D
            // is Move's positive key, so the axis reads 1.
            Input.SetKey(KeyCode.Space, true);
            Input.SetKey(KeyCode.D, true);
            Input.SetAxis("Mouse X", 0.5f);
            Assert.True(input.GetKeyDown(LibInput.Jump) && input.GetKey(LibInput.Jump) && !input.GetKeyUp(LibInput.Jump));
            Assert.Equal(1f, input.GetAxisRaw(LibInput.Move));
            Assert.Equal(0.5f, input.GetAxisRaw(LibInput.Look));
            // Id 9 is unbound, so the axis reads 0 and the key reads false. Each of these two
            // lookups logs an error, taking the count from 1 to 3.
            Assert.Equal(0f, input.GetAxisRaw(9));
            Assert.False(input.GetKeyAny(9));
            Assert.Equal(3, errors.Count);

            input.ChangeButtonKey(LibInput.Jump, KeyCode.D); // D leaves the move axis
            Assert.Equal(KeyCode.None, input.GetKeyCode(LibInput.Move, true));
            // DiscardSettings restores both bindings changed since the last save: Jump goes back
            // to Space and Move's positive key back to D.
            input.DiscardSettings();
            Assert.Equal(KeyCode.Space, input.GetKeyCode(LibInput.Jump));
            Assert.Equal(KeyCode.D, input.GetKeyCode(LibInput.Move, true));

            input.ChangeAxis(LibInput.Move, KeyCode.RightArrow, null);
            input.ChangeButtonKey(LibInput.Jump, KeyCode.W);
            // 50 is above the maximum of 10, so the sensitivity saved and read back is 10.
            input.SetMouseSensitivity(50f);
            // SaveChanges writes the key map, so the next instance loads it without logging; the
            // error count stays at 3.
            input.SaveChanges();
            var next = new LibInput();
            next.Init();
            Assert.Equal(KeyCode.W, next.GetKeyCode(LibInput.Jump));
            Assert.Equal(KeyCode.RightArrow, next.GetKeyCode(LibInput.Move, true));
            Assert.Equal(10f, next.MouseSensitivity);
            Assert.Equal(3, errors.Count);

            // Setting LockCursor locks and hides the system cursor. It is set back to false, and
            // input is reset, so later tests start clean.
            next.LockCursor = true;
            Assert.True(Cursor.lockState == CursorLockMode.Locked && !Cursor.visible);
            next.LockCursor = false;
            Input.Reset();
            AssertNoExceptions();
        }

        [Fact]
        public void Non_alloc_array_queues_stacks_sorts_and_grows()
        {
            var array = new CStructNonAllocArray<int>(2);
            Assert.True(array.Add(5));
            array.Add(9);
            // With false the array does not grow, so adding to the full array fails. The default
            // call grows it, here from a capacity of 2 to 4.
            Assert.False(array.Add(7, false));
            Assert.True(array.Add(7));
            Assert.Equal(4, array.MaxLenght);
            // Dequeue takes the oldest item from the front. Two more adds then leave 9, 7, 1, 3 in
            // insertion order.
            Assert.Equal(5, array.Dequeue());
            array.Add(1);
            array.Add(3); // past the end of the first 4 slots after the dequeue
            Assert.Equal(new List<int> { 9, 7, 1, 3 }, array.ToList());
            array.Sort(Comparer<int>.Default);
            Assert.Equal(new List<int> { 1, 3, 7, 9 }, array.ToList());
            // After Reverse the order is 9, 7, 3, 1. Pop takes from the end and returns 1, and
            // Peak then shows 3, the new last item.
            array.Reverse();
            Assert.Equal(1, array.Pop());
            Assert.Equal(3, array.Peak());
            Assert.True(array.Contains(7, EqualityComparer<int>.Default));
            array.Remove(7, EqualityComparer<int>.Default);
            Assert.False(array.Contains(7, EqualityComparer<int>.Default));
            array.ClearAndNull();
            Assert.True(array.IsEmpty);
        }

        [Fact]
        public void String_builder_tuple_and_profilers()
        {
            // Arguments are concatenated in order, numbers included, with no separators.
            Assert.Equal("Wave 3/5", CStringBuilder.Instance.ToString("Wave ", 3, "/", 5));
            Assert.Equal("123", CStringBuilder.Instance.ToString(1, 2, 3));

            var a = new SolvoTix.Tuple<int, string, float>(1, "a", 2f);
            // Equality and hash code go by value, so separately built tuples with the same items
            // are equal, while a null string item makes them unequal.
            Assert.True(a == new SolvoTix.Tuple<int, string, float>(1, "a", 2f));
            Assert.Equal(a.GetHashCode(), new SolvoTix.Tuple<int, string, float>(1, "a", 2f).GetHashCode());
            Assert.False(a.Equals(new SolvoTix.Tuple<int, string, float>(1, null, 2f)));
            // The float 2f prints as "2" in ToString.
            Assert.Equal("Tuple(1, a, 2)", a.ToString());
            string unpacked = null;
            // Unpack passes the three items to the delegate in declaration order.
            a.Unpack((i, s, f) => unpacked = s + i);
            Assert.Equal("a1", unpacked);

            // s_Samples collects the names of begun samples and s_Open counts unfinished ones;
            // clearing first keeps samples from other tests out.
            Profiler.s_Samples.Clear();
            // Inside both usings only one sample is open: CProfiler opens the "Spawn" sample,
            // while CLogProfiler logs the elapsed milliseconds when it is disposed.
            using (new CProfiler("Spawn", null))
            using (new CLogProfiler("Load"))
                Assert.Equal(1, Profiler.s_Open);
            Assert.Equal(0, Profiler.s_Open);
            Assert.Equal(new[] { "Spawn" }, Profiler.s_Samples);
            Assert.Contains(logs, l => l.StartsWith("Profiler | Load: ") && l.EndsWith(" ms"));
        }

        [Fact]
        public void Projectile_flies_hits_past_its_shooter_and_fades_out()
        {
            var shooter = new GameObject("shooter");
            shooter.AddComponent<BoxCollider>();
            shooter.transform.position = new Vector3(0, 0, 5);
            var wall = new GameObject("wall");
            wall.AddComponent<BoxCollider>();
            wall.transform.position = new Vector3(0, 0, 25);

            // Each bullet is built on an inactive object so its trail field is set before the
            // object is activated.
            LibBullet Fire(float range)
            {
                var go = new GameObject("bullet");
                go.SetActive(false);
                var b = go.AddComponent<LibBullet>();
                Set(b, "trail", go.AddComponent<MeshRenderer>());
                go.SetActive(true);
                // Fired from the origin along +Z with the shooter passed in, so the shooter's
                // collider at z = 5 is ignored. Range is the only argument that differs between
                // the two shots, and ~0 is a layer mask with every bit set.
                b.BaseInit(Vector3.zero, Vector3.forward, 10f, 100f, 20f, shooter.transform, range, ~0);
                return b;
            }

            LibBullet bullet = Fire(100f);
            Step(2);
            Assert.Equal(new Vector3(0, 0, 20), bullet.transform.position);
            Assert.Empty(bullet.hits); // its own shooter is passed through
            // The trail material's tint weight is above 0 while the bullet is in flight.
            Assert.True(bullet.GetComponent<MeshRenderer>().material.GetFloat("_TintWeight") > 0f);
            Step(3);
            // By the fifth step the bullet has reached the wall at z = 25. The wall is its single
            // recorded hit, and the bullet is ended.
            Assert.Equal(new[] { wall.transform }, bullet.hits);
            Assert.True(bullet.destroyed);

            // With the wall gone and a range of 30, nothing is hit: the bullet is still alive
            // after three steps and ended after three more, with an empty hit list.
            wall.SetActive(false);
            LibBullet far = Fire(30f);
            Step(3);
            Assert.False(far.destroyed);
            Step(3);
            Assert.True(far.destroyed && far.hits.Count == 0);
            AssertNoExceptions();
        }

        [Fact]
        public void Mouse_look_locks_turns_clamps_pitch_and_kicks_with_recoil()
        {
            var player = new GameObject("player");
            var cam = new GameObject("camera");
            cam.transform.SetParent(player.transform);
            var look = player.AddComponent<LibMouseLook>();
            look.cam = cam.transform;
            look.mouseX = 1f;
            Step();
            Assert.Equal(0f, player.transform.eulerAngles.y); // cursor not locked: no look

            // Focus makes the base class lock the cursor; one step later the yaw reads 4 degrees
            // with mouseX at 1.
            look.focus = true;
            Step();
            Assert.True(look.locked);
            Step();
            Assert.Equal(4f, player.transform.eulerAngles.y, 3);

            look.mouseX = 0f;
            // Pitch is applied to the camera, not the player. Forty frames of upward input push it
            // to the 90 degree clamp, where forward.y is 1.
            look.mouseY = 1f;
            Step(40);
            Assert.Equal(1f, cam.transform.forward.y, 2); // pitch stops at 90 degrees up

            look.mouseY = -1f;
            Step(10);
            Assert.InRange(cam.transform.forward.y, 0.5f, 0.97f); // back down from the clamp
            look.mouseY = 0f;
            // Recoil is the only input left, and after three frames the camera still points
            // clearly above the horizon.
            look.RecoilImpulse(1f);
            Step(3);
            Assert.True(cam.transform.forward.y > 0.1f);
            AssertNoExceptions();
        }
    }
}
