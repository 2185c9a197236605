/*
 * Loads the force-touch and ReplayKit demo scenes and drives them with player commands. Setting
 * the plugins' static flags simulates unsupported or unavailable hardware. Load settles the player
 * after loading, so the scene's start code has run before any check. Screen prints an object as
 * the player describes it, which is how the ReplayDemo's OnGUI buttons and texts are checked.
 * Facts end by checking that Player.Errors is empty.
 */
using System.IO;
using GameLibrary.Platform.iOS.ForceTouch;
using GameLibrary.Platform.iOS.ReplayKit;
using NativePlugins.iOS;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class IOSTests : GameRun
    {
        public IOSTests()
        {
            Start();
        }

        private static void Load(string _level)
        {
            SceneManager.LoadScene(_level);
            // Settling after the load lets the scene's objects start before Find looks them up.
            Player.Settle();
        }

        private static void Run(string _command)
        {
            Player.Execute(_command, TextWriter.Null);
        }

        // What the player prints of the object: its texts, animator state and the labels and buttons its OnGUI drew.
        private static string Screen(Component _component)
        {
            // Setting NewLine to "\n" keeps the expected strings free of platform line endings.
            StringWriter output = new StringWriter { NewLine = "\n" };
            Player.Describe(_component.gameObject, output, "");
            return output.ToString();
        }

        [Fact]
        public void ForceTouchDemoShowsTheReadingsOrNotSupportedOpensAndClosesThePeekWindowAndVibrates()
        {
            Load("ForceTouchDemo");
            ForceTouchDemo demo = Find<ForceTouchDemo>();
            Animator peek = demo.PeekWindow.GetComponent<Animator>();

            // A touch at 0.5 pressure reads 50%. After a second of holding, the reading turns from
            // moving/Began to stable/Stationary.
            Run("touch 0.5");
            Assert.Equal(" 50% moving [4] (0)\nBegan Direct", demo.InfoText.text);
            Player.Wait(1f);
            Assert.Equal(" 50% stable [4] (1)\nStationary Direct", demo.InfoText.text);
            // Clearing IsSupported and settling replaces the readings with "Not supported".
            ForceTouchPlugin.IsSupported = false;
            Player.Settle();
            Assert.Equal("Not supported", demo.InfoText.text);

            // The first click plays the show loop. The second click of the same button clears the
            // Show flag, so the button toggles, and CloseButton then plays the hide loop.
            Run("click ShowWindowButton");
            Assert.Equal("ShowLoopPanel", peek.CurrentStateName);
            Run("click ShowWindowButton");
            Assert.False(peek.GetBool("Show"));
            Run("click CloseButton");
            Assert.Equal("HideLoopPanel", peek.CurrentStateName);
            Run("click VibrateButton");
            Assert.Equal(1, Handheld.Vibrations);
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void TheRecordButtonRecordsAndSharesAndTheShareOnlyButtonShowsWhileAClipIsHeld()
        {
            Load("ReplayDemo");
            FullController record = Find<FullController>();
            GameObject shareOnly = Find<ShareOnlyController>().ShareOnlyButton;
            Assert.False(shareOnly.activeSelf);

            // The first click on RecordButton starts recording with the microphone on. The second
            // click stops it and shows the share-only button for the clip now held.
            Run("click RecordButton");
            Assert.True(Binding.IsRecording);
            Assert.True(ReplayKitPlugin.IsMicrophoneEnabled);
            Assert.Equal("ShowRecording", record.GetComponent<Animator>().CurrentStateName);
            Run("click RecordButton");
            Assert.True(shareOnly.activeSelf);
            // Each share path opens one preview, giving two. Discarding the clip hides the
            // share-only button.
            Run("click ShareButton");
            Run("click ShareOnlyButton");
            Assert.Equal(2, ReplayKitPlugin.Previews);
            Run("click Discard");
            Assert.False(shareOnly.activeSelf);

            // Once hidden, the share-only button shows again for the next clip.
            Run("click RecordButton");
            Run("click RecordButton");
            Assert.True(shareOnly.activeSelf);

            // With ReplayKit unavailable, the record controls lose all their buttons and the
            // share-only button stays hidden.
            ReplayKitPlugin.IsAvailable = false;
            Player.Settle();
            Assert.Null(record.GetComponentInChildren<Button>());
            Assert.False(shareOnly.activeSelf);

            // Available again, the controls come back.
            ReplayKitPlugin.IsAvailable = true;
            Player.Settle();
            // The third preview shows the controls work again once the plugin is available.
            Run("click ShareButton");
            Assert.Equal(3, ReplayKitPlugin.Previews);
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void ReplayDemoButtonsStartStopPreviewAndDiscardAndShowTheLastError()
        {
            Load("ReplayDemo");
            ReplayDemo demo = Find<ReplayDemo>();
            // The OnGUI output starts with only the start button, plus the notification state and
            // empty error lines.
            Assert.Equal("[Start Recording]\nNotified: Yes\nLast error: \nLast exception: \n", Screen(demo));

            Run("click Start Recording");
            Assert.True(Binding.IsRecording);
            // Unlike FullController, this demo records with the microphone off.
            Assert.False(ReplayKitPlugin.IsMicrophoneEnabled);
            Run("click Stop Recording");
            Assert.True(Binding.HaveRecordingAvailable);
            // Starting again while a clip is held fails, and the message shows up in the
            // last-error line.
            Run("click Start Recording");
            Assert.Contains("Last error: A recording is held: preview or discard it first\n", Screen(demo));
            Run("click Preview");
            Assert.Equal(1, ReplayKitPlugin.Previews);
            Run("click Discard");
            Assert.False(Binding.HaveRecordingAvailable);
            // Once the clip is discarded, the Preview button is no longer drawn.
            Assert.DoesNotContain("[Preview]", Screen(demo));

            ReplayKitPlugin.IsAvailable = false;
            Player.Settle();
            Assert.StartsWith("Not Available\n", Screen(demo));
        }
    }
}
