/*
 * Drives the game end to end: Street opens the menu and clicks play, then Run and Press step whole
 * 0.02-second frames, and the asserts read objects back through FindObjectsOfType. Loading a scene
 * clears objects and coroutines, but Cursor, RenderSettings, Time.frames and the quitting handlers
 * are static and carry over from test to test, so parallel runs are turned off.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job, through the example's scenes and frames.
public class JobTests
{
    /// <summary>
    /// Single throws unless exactly one active object has a T, so each call also asserts that
    /// count.
    /// </summary>
    static T One<T>() => FindObjectsOfType<T>().Single();

    static Menager Street()
    {
        Program.Open();
        Program.Click(Program.buttons.OnClick);
        return One<Menager>();
    }

    [Fact]
    public void MenuShowsTheCursorPlaysAndExits()
    {
        Street();
        // After the street has hidden and locked the cursor, reopening the menu is expected to
        // show and free it again.
        Program.Open();
        Assert.Equal((true, CursorLockMode.None), (Cursor.visible, Cursor.lockState));
        bool quit = false;
        Application.quitting += () => quit = true;
        Program.buttons.Exit();
        Assert.True(quit);
        Street();
    }

    [Fact]
    public void CountdownRunsBeforeTheRun()
    {
        var men = Street();
        Assert.Equal((false, CursorLockMode.Locked), (Cursor.visible, Cursor.lockState));
        Assert.Equal((Color.white * 0.7f, 0.5f, Color.white * 0.7f), (One<Light>().color, One<Light>().intensity, RenderSettings.ambientLight));
        foreach (var text in new[] { "3", "2", "1", "GO" })
        {
            // Checks fall at 0.5, 1.5, 2.5 and 3.5 seconds after play, one for each expected
            // countdown text, each with end, points and timer hidden.
            Program.Run(text == "3" ? 0.5f : 1);
            Assert.Equal((text, true, false), (men.odliczanie.text, men.odl.activeSelf, men.end.activeSelf || men.points.activeSelf || men.czasss.activeSelf));
        }
        Program.Run(1);
        Assert.False(men.odl.activeSelf);
    }

    [Fact]
    public void AfterGoTheTimerCountsAndCarsSetOff()
    {
        var men = Street();
        Program.Run(4.5f);
        Assert.Equal((true, "0"), (men.czasss.activeSelf, men.czas.text));
        Assert.Equal("blue green red", string.Join(" ", FindObjectsOfType<CarMove>().Select(car => car.gameObject.name).Order()));
        Program.Run(1);
        Assert.Equal("1", men.czas.text);
    }

    [Fact]
    public void RunnerIsPushedAndChangesOneLaneAPress()
    {
        Street();
        var runner = One<PlayerMove>().transform;
        Program.Run(0.1f);
        Assert.True(runner.position.x < 0 && runner.GetComponent<Animator>().GetBool("IsRun"));
        var keys = new[] { KeyCode.A, KeyCode.LeftArrow, KeyCode.D, KeyCode.RightArrow, KeyCode.D, KeyCode.LeftArrow };
        // Each Press is one frame and z is read after it: the expected lanes move 1.6 a press, and
        // a left press at -1.6 or a right press at 1.6 leaves z where it is.
        Assert.Equal(new[] { -1.6f, -1.6f, 0, 1.6f, 1.6f, 0 }, keys.Select(key => { Program.Press(key); return runner.position.z; }));
    }

    [Fact]
    public void CameraFollowsOnlyAfterGo()
    {
        Street();
        var camera = One<CameraMove>().transform;
        Program.Run(3.5f);
        Assert.Equal(2, camera.position.x);
        Program.Run(1);
        Assert.Equal(One<PlayerMove>().transform.position.x + 2, camera.position.x);
    }

    [Fact]
    public void CarsDriveInLanesAndArePassedOnToSpawn()
    {
        Street();
        Program.Run(4.1f);
        var cars = FindObjectsOfType<CarMove>().Select(car => car.GetComponent<Rigidbody>()).ToList();
        Assert.All(cars, car => Assert.True(car.position.x > -40 && car.position.x < -24.4f && new[] { 0, 1.6f, -1.6f }.Contains(car.position.z) && car.velocity.x == 6));
        // Placed 1.5 short of the Spawn box at x 15 while driving at 6 a second, the car overlaps
        // it within about 0.1 second; that car is then expected gone and replaced, keeping three.
        cars[0].position = new Vector3(13.5f, 0, 1.6f);
        Program.Run(0.5f);
        Assert.DoesNotContain(cars[0].GetComponent<CarMove>(), FindObjectsOfType<CarMove>());
        Assert.Equal(3, FindObjectsOfType<CarMove>().Length);
    }

    [Fact]
    public void CleanupRemovesBuildings()
    {
        Street();
        One<DeleteBuildings>();
        Program.Run(6);
        Assert.Empty(FindObjectsOfType<DeleteBuildings>());
    }

    [Fact]
    public void CrashEndsTheRunAndReturnsToTheMenu()
    {
        var men = Street();
        var runner = One<PlayerMove>();
        var body = runner.GetComponent<Rigidbody>();
        var camera = One<CameraMove>().transform;
        Program.Run(5.5f);
        // Placed 1.5 below the runner in x and driving at it, the car soon overlaps the runner;
        // both boxes are solid, so a collision, not a trigger, is sent.
        FindObjectsOfType<CarMove>()[0].transform.position = body.position + new Vector3(-1.5f, 0, 0);
        Program.Run(0.5f);
        Assert.False(runner.LetCamera || runner.GetComponent<Animator>().GetBool("IsRun") || men.czasss.activeSelf);
        Assert.Equal(("Points: 1", true, true), (men.ilepkt.text, men.points.activeSelf, men.end.activeSelf));
        // Everything captured here must stay the same; the A press below checks that steering no
        // longer moves the runner off z 0.
        var stopped = (body.velocity, 0f, camera.position.x, men.czas.text);
        Program.Press(KeyCode.A);
        Program.Run(2);
        Assert.Equal(stopped, (body.velocity, body.position.z, camera.position.x, men.czas.text));
        Assert.Same(men, One<Menager>());
        Program.Run(1);
        Assert.Empty(FindObjectsOfType<PlayerMove>());
        Assert.True(Cursor.visible);
    }
}
