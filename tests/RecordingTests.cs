/*
 * Drives the booted game with commands typed into its host and checks the recording state reported
 * by Everyplay and MyEveryplayManager. It covers three cases: a recording toggled by hand with the
 * record button, runs recorded on their own according to the options in the prefs lines, and a
 * hand-started recording that outlives game over. Every test boots to the start screen first, so
 * that boot must come before any click or run command.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Job: video recording. The record button toggles a recording through MyEveryplayManager;
/// the recording options record runs by themselves; share-last can be pressed once something was recorded.
/// </summary>
public class RecordingTests
{
	/// <summary>
	/// True when an active object with that name or path exists. GameObject.Find skips inactive
	/// objects, so the record button's face children are tested by whether they are shown.
	/// </summary>
	static bool Shown(string name) => GameObject.Find(name) != null;

	[Fact]
	public void TheRecordButtonStartsAndStopsARecordingAndThenShareLastCanBePressed()
	{
		HostCommands host = ScreensTests.BootToStartScreen();
		Button shareLast = GameObject.Find("ShareLastButton").GetComponent<Button>();
		// Nothing has been recorded on a fresh boot, so share-last starts disabled.
		Assert.False(shareLast.interactable);

		// The two frames after the click let the toggle take effect before its state is read.
		TestGame.Type(host, "click RecordButton", "frames 2");
		Assert.True(Everyplay.IsRecording());
		Assert.True(Shown("RecordButton/StopFace"));
		Assert.False(Shown("RecordButton/RecordFace"));

		TestGame.Type(host, "click RecordButton", "frames 2");
		Assert.False(Everyplay.IsRecording());
		Assert.True(Shown("RecordButton/RecordFace"));
		Assert.True(MyEveryplayManager.Instance.hasRecorded);
		Assert.True(shareLast.interactable);
	}

	/// <summary>
	/// Each row gives the prefs lines added, then whether a recording runs at the start screen,
	/// whether one runs during the run, and whether the face cam session runs.
	/// fullRunCaptureEnabled alone records nothing when everyplayEnabled is not set.
	/// </summary>
	[Theory]
	[InlineData("", false, false, false)]
	[InlineData("i\toptions.everyplayEnabled\t1\n", false, true, false)]
	[InlineData("i\toptions.everyplayEnabled\t1\ni\toptions.fullRunCaptureEnabled\t1\n", true, true, false)]
	[InlineData("i\toptions.everyplayEnabled\t1\ni\toptions.facecamEnabled\t1\n", false, true, true)]
	[InlineData("i\toptions.fullRunCaptureEnabled\t1\n", false, false, false)]
	public void TheOptionsRecordTheRunFromItsStartOrTheStartScreenUntilGameOver(string options, bool atStartScreen, bool inRun, bool faceCam)
	{
		HostCommands host = ScreensTests.BootToStartScreen(TestGame.NoTutorials + options);
		Assert.Equal(atStartScreen, Everyplay.IsRecording());

		ServicesRun.Start(host);
		TestGame.Frames(10);
		Assert.Equal(inRun, Everyplay.IsRecording());
		Assert.Equal(faceCam, Everyplay.FaceCamIsSessionRunning());

		ServicesRun.UntilGameOver();
		Assert.False(Everyplay.IsRecording());
		Assert.False(Everyplay.FaceCamIsSessionRunning());
		// Only a run that was actually recorded leaves hasRecorded set.
		Assert.Equal(inRun, MyEveryplayManager.Instance.hasRecorded);
	}

	[Fact]
	public void ARecordingStartedByHandGoesOnPastGameOver()
	{
		HostCommands host = ScreensTests.BootToStartScreen(TestGame.NoTutorials + "i\toptions.everyplayEnabled\t1\n");
		TestGame.Type(host, "click RecordButton", "frames 2");
		ServicesRun.Start(host);
		ServicesRun.UntilGameOver();

		// Game over stops only the recordings the options started. The one started by hand keeps
		// running, and hasRecorded stays false because it never stopped.
		Assert.True(Everyplay.IsRecording());
		Assert.False(MyEveryplayManager.Instance.hasRecorded);
	}
}
