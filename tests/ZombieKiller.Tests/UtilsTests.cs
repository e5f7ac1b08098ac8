/*
 * These xUnit tests drive the game's utility singletons and helpers frame by frame through the
 * WorldTest base, and check what each one exposes after a given number of steps. The frame timer's
 * callback count, the scene fade's overlay opacity and the debug overlay's fps and tag lines are
 * checked this way, as is the FPS text component. The CUtils helpers are checked directly. The
 * CSceneFadeOutSingleton and CDebugLive draw code is invoked by name through Call, and private
 * fields are read through Get. Every test ends with AssertNoExceptions.
 */
using System.Collections.Generic;
using SolvoTix;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace ZombieKiller.Tests
{
    public class UtilsTests : WorldTest
    {
        [Fact]
        public void Frame_timer_runs_callbacks_added_and_removed_a_frame_later()
        {
            // The timer is a shared singleton, and an added event is pending: ContainsEvent stays
            // false until a Step has run.
            CTimer timer = CTimer.Instance;
            int calls = 0;
            int id = timer.AddUpdateEvent(() => calls++);
            Assert.False(timer.ContainsEvent(id));
            Step();
            Assert.True(timer.ContainsEvent(id));
            Assert.Equal(1, calls);
            // The test expects a deltaTime of 0 after the plain Step().
            Assert.Equal(0f, timer.deltaTime);
            // Two frames of 0.25 s run the callback once each, so calls go from 1 to 3 and
            // deltaTime reads 0.25.
            Step(2, 0.25f);
            Assert.Equal(3, calls);
            Assert.Equal(0.25f, timer.deltaTime, 3);

            // Removal is deferred like adding: after three more steps the event is gone and calls
            // is still 3.
            timer.RemoveUpdateEvent(id);
            Step(3);
            Assert.False(timer.ContainsEvent(id));
            Assert.Equal(3, calls);
            AssertNoExceptions();
        }

        // The overlay OnGUI draws now: its opacity, or -1 when it draws nothing.
        private static float Overlay(CSceneFadeOutSingleton fade)
        {
            // Reset first, so that an OnGUI that draws nothing leaves depth at 0 and the helper
            // returns -1; only a draw that sets depth to -100 reports its alpha.
            GUI.color = Color.white;
            GUI.depth = 0;
            Call(fade, "OnGUI");
            return GUI.depth == -100 ? GUI.color.a : -1f;
        }

        [Fact]
        public void Scene_fade_clears_blackens_chapters_and_loads_the_scene()
        {
            CSceneFadeOutSingleton fade = CSceneFadeOutSingleton.Instance;
            bool done = false;
            fade.StartScenePlay(() => done = true);
            Assert.Equal(1f, Overlay(fade));
            // StartScenePlay starts fully black (1) and must be part-way clear after 3 steps, done
            // with its callback run by step 8, then drawing nothing.
            Step(3);
            float mid = Overlay(fade);
            Assert.InRange(mid, 0.1f, 0.9f);
            Step(5);
            Assert.True(done && fade.IsCompleted());
            Assert.Equal(-1f, Overlay(fade));

            bool chapterOne = false;
            // A new chapter runs its second callback by step 3 while the overlay is still below
            // 0.9, then ends fully black at 1 and completed.
            fade.StartSceneNewChapter(null, () => chapterOne = true);
            Assert.False(fade.IsCompleted());
            Step(3);
            Assert.True(chapterOne);
            Assert.InRange(Overlay(fade), 0f, 0.9f);
            Step(6);
            Assert.True(fade.IsCompleted());
            Assert.Equal(1f, Overlay(fade));

            // Reset drops the black chapter state, so the speed 2 play fade starts again from 1
            // and is half way after ten steps.
            fade.Reset();
            fade.StartScenePlay(2f, true, null);
            Step(10);
            Assert.InRange(Overlay(fade), 0.4f, 0.6f); // its own speed on the time-scale path too

            fade.StartSceneEnd();
            // The requested scene becomes active only one step after the end fade has completed
            // and stays black.
            fade.LoadSceneInEnd("MainMenu");
            Step(8);
            Assert.True(fade.IsCompleted());
            Assert.Equal(1f, Overlay(fade));
            Step();
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
            AssertNoExceptions();
        }

        [Fact]
        public void Utility_library_finds_sorts_and_copies()
        {
            var root = new GameObject("root");
            var arm = new GameObject("arm"); arm.transform.SetParent(root.transform);
            var hand = new GameObject("hand"); hand.transform.SetParent(arm.transform);
            // Hand is a grandchild, so FindChild searches below direct children; an unknown name
            // gives null.
            Assert.Same(hand.transform, CUtils.FindChild(root.transform, "hand"));
            Assert.Null(CUtils.FindChild(root.transform, "leg"));
            Assert.Equal("root/arm/hand", CUtils.GetGameObjectPath(hand.transform));
            CUtils.SetLayerRecursively(root, 9);
            Assert.Equal(9, hand.layer);
            // 1 << 9 | 1 is 513, which has bit 9; 1 << 9 is 512, which lacks bit 8.
            Assert.True(CUtils.IsInLayerMask(9, 1 << 9 | 1));
            Assert.False(CUtils.IsInLayerMask(8, 1 << 9));

            // Dividing by zero gives 0.
            Assert.Equal(0f, CUtils.ZeroSafeDivision(5, 0));
            // Start index 1, length 2: {1,2,3,4} gives {2,3}.
            Assert.Equal(new[] { 2, 3 }, new[] { 1, 2, 3, 4 }.SubArray(1, 2));
            // Y is ignored: sqrt(3² + 4²) = 5.
            Assert.Equal(5f, CUtils.HorizontalDistance(new Vector3(0, 7, 0), new Vector3(3, -2, 4)), 4);
            // Only y moves, from 0 toward 10 by 0.5, so 5; x and z are kept.
            Assert.Equal(new Vector3(1, 5, 1), CUtils.VerticalLerp(new Vector3(1, 0, 1), 10, 0.5f));
            Assert.Equal(new[] { 1280, 1920 }, CUtils.GetAvalibleResolutions().ConvertAll(r => r.width));

            var light = root.AddComponent<Light>();
            light.intensity = 3f;
            // The copy is added to arm and carries the source's intensity of 3.
            Assert.Equal(3f, CUtils.CopyComponent(light, arm).intensity);

            var hits = new List<RaycastHit> { new RaycastHit { point = new Vector3(0, 0, 9) }, new RaycastHit { point = new Vector3(0, 0, 2) } };
            var comparer = new ObjectDistanceComparer();
            // Init with the origin makes the comparer sort hits by distance from it, nearest
            // first, so z 2 comes before z 9.
            comparer.Init(Vector3.zero);
            hits.Sort(comparer);
            Assert.Equal(2f, hits[0].point.z);
            AssertNoExceptions();
        }

        [Fact]
        public void Debug_overlay_counts_frames_per_second_and_keeps_tagged_lines()
        {
            CDebugLive.Log("ammo", 12);
            // A second Log with the same tag replaces the first, and values are kept as strings.
            CDebugLive.Log("ammo", 11);
            CDebugLive.Log("wave", "3/5");
            Step(20, 0.125f);
            Assert.InRange(Get<float>(CDebugLive.Instance, "fps"), 8f, 9f); // frames of one timer cycle (1 s + its firing frame)
            var stack = Get<Dictionary<string, string>>(CDebugLive.Instance, "stack");
            Assert.Equal("11", stack["ammo"]);
            Assert.Equal("3/5", stack["wave"]);
            Call(CDebugLive.Instance, "OnGUI");
            AssertNoExceptions();
        }

        [Fact]
        public void Fps_text_shows_the_frame_rate_while_enabled()
        {
            var go = new GameObject("fps");
            go.SetActive(false);
            // Added while the object is inactive, so the counter starts counting when it is
            // activated.
            var fps = go.AddComponent<CDisplayFps>();
            var text = go.GetComponent<Text>();
            go.SetActive(true);
            // Six frames of 0.1 s read as 10 FPS.
            Step(6, 0.1f);
            Assert.Equal("10 FPS", text.text);

            fps.DisableCounter();
            Step(6, 0.05f);
            // While disabled the text keeps 10 FPS even though frames are now 0.05 s.
            Assert.Equal("10 FPS", text.text);
            fps.EnableCounter();
            Step(12, 0.05f);
            // Re-enabled, 12 frames of 0.05 s read as 20 FPS.
            Assert.Equal("20 FPS", text.text);
            AssertNoExceptions();
        }
    }
}
