using System.IO;
using GameLibrary.Platform.iOS.ForceTouch;
using GameLibrary.Platform.iOS.ReplayKit;
using NativePlugins.iOS;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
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
            Player.Settle();
        }

        private static void Run(string _command)
        {
            Player.Execute(_command, TextWriter.Null);
        }

        // What the player prints of the object: its texts, animator state and the labels and buttons its OnGUI drew.
        private static string Screen(Component _component)
        {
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

            Run("touch 0.5");
            Assert.Equal(" 50% moving [4] (0)\nBegan Touch", demo.InfoText.text);
            Player.Wait(1f);
            Assert.Equal(" 50% stable [4] (1)\nStationary Touch", demo.InfoText.text);
            ForceTouchPlugin.IsSupported = false;
            Player.Settle();
            Assert.Equal("Not supported", demo.InfoText.text);

            demo.ShowWindow();
            Assert.Equal("ShowLoopPanel", peek.CurrentStateName);
            demo.ShowWindow();
            Assert.False(peek.GetBool("Show"));
            demo.PeekWindow.CloseClick();
            Assert.Equal("HideLoopPanel", peek.CurrentStateName);
            demo.Vibrate();
            Assert.Equal(1, Handheld.Vibrations);
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void TheRecordButtonRecordsAndSharesAndTheShareOnlyButtonShowsWhileAClipIsHeld()
        {
            Load("ReplayDemo");
            FullController record = Find<FullController>();
            Assert.Null(Find<ShareOnlyController>());

            record.ToggleRecording();
            Player.Settle();
            Assert.True(Binding.IsRecording);
            Assert.True(ReplayKitPlugin.IsMicrophoneEnabled);
            Assert.Equal("ShowRecording", record.GetComponent<Animator>().CurrentStateName);
            record.ToggleRecording();
            Assert.True(Binding.HaveRecordingAvailable);
            record.ShareVideo();
            Assert.Equal(1, ReplayKitPlugin.Previews);

            // Built while a clip is held, the share-only button stays; once the clip is discarded it hides.
            Load("ReplayDemo");
            ShareOnlyController share = Find<ShareOnlyController>();
            share.ShareVideo();
            Assert.Equal(2, ReplayKitPlugin.Previews);
            Binding.Discard();
            Player.Settle();
            Assert.False(share.gameObject.activeSelf);

            ReplayKitPlugin.IsAvailable = false;
            Player.Settle();
            Assert.Null(Find<FullController>());
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void ReplayDemoButtonsStartStopPreviewAndDiscardAndShowTheLastError()
        {
            Load("ReplayDemo");
            ReplayDemo demo = Find<ReplayDemo>();
            Assert.Equal("[Start Recording]\nNotified: No\nLast error: \nLast exception: \n", Screen(demo));

            Run("click Start Recording");
            Assert.True(Binding.IsRecording);
            Assert.False(ReplayKitPlugin.IsMicrophoneEnabled);
            Run("click Stop Recording");
            Assert.True(Binding.HaveRecordingAvailable);
            Run("click Start Recording");
            Assert.Contains("Last error: A recording is held: preview or discard it first\n", Screen(demo));
            Run("click Preview");
            Assert.Equal(1, ReplayKitPlugin.Previews);
            Run("click Discard");
            Assert.False(Binding.HaveRecordingAvailable);
            Assert.DoesNotContain("[Preview]", Screen(demo));

            ReplayKitPlugin.IsAvailable = false;
            Player.Settle();
            Assert.StartsWith("Not Available\n", Screen(demo));
        }
    }
}
