/*
 * Checks the moving and scripted objects inside levels: the tilt target driven by the gyro and the
 * arrow axes, the intro camera, spikes and bombs, boosters and the teleport, a patrol, a moving
 * platform, buttons with the door and mill, and spinning props. Each test starts a fresh save and
 * opens a level through Level. It then advances EngineHost by frames or game seconds and sends
 * contacts between objects with Level.Touch. Sounds are checked with Sounding, and positions with
 * Near's 0.05 tolerance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelObjectsTests
{
    // A sound of ManagerAudio's that is playing, by its clip's name.
    private static bool Sounding(string clip)
    {
        // Scans every AudioSource on ManagerAudio's object. s.clip?.name lets a source with no
        // clip simply fail the match.
        return Array.Exists(ManagerAudio.managerAudio.gameObject.GetComponents<AudioSource>(), s => s.clip?.name == clip && s.isPlaying);
    }

    private static void Near(Vector3 expected, Vector3 actual)
    {
        // The failure message shows both vectors, since the tolerance hides small differences.
        Assert.True(Vector3.Distance(expected, actual) < 0.05f, expected + " != " + actual);
    }

    [Fact]
    public void TheGyroAndTheArrowKeysMoveTheTargetWithinItsLimitsAndTheBoardTiltsTowardIt()
    {
        Boot.Fresh();
        Level.Play(1, 2);
        Transform target = LevelScene.target.transform;
        // A gyro y of 0.4 leaves the target near its start (0, 5, 0) after five frames. A gyro y
        // of 1 then carries it to x 1 within eleven frames.
        EngineHost.SetGyro(new Vector3(0, 0.4f, 0));
        EngineHost.Frames(5);
        Near(new Vector3(0, 5, 0), target.position);
        EngineHost.SetGyro(new Vector3(0, 1, 0));
        EngineHost.Frames(11);
        Near(new Vector3(1, 5, 0), target.position);
        Assert.True(LevelScene.board.transform.up.x > 0.15f);
        // After 100 frames with gyro x 1, the target sits at z -7 and keeps x 1, so it stops
        // there. The board's up vector leans toward the target in both cases.
        EngineHost.SetGyro(new Vector3(1, 0, 0));
        EngineHost.Frames(100);
        Near(new Vector3(1, 5, -7), target.position);
        Assert.True(LevelScene.board.transform.up.z < -0.7f);

        // Calibrate puts the target back at (0, 5, 0).
        LevelScene.buttons.Calibrate();
        Near(new Vector3(0, 5, 0), target.position);
        EngineHost.SetGyro(Vector3.zero);
        // Horizontal -1 for 0.5 s reaches x -3.5, which is 7 units a second. Vertical 1 for 2 s
        // would then give 14, but z stops at 7, matching the -7 reached above.
        EngineHost.SetAxis("Horizontal", -1);
        EngineHost.Seconds(0.5f);
        EngineHost.SetAxis("Horizontal", 0);
        Near(new Vector3(-3.5f, 5, 0), target.position);
        EngineHost.SetAxis("Vertical", 1);
        EngineHost.Seconds(2);
        Near(new Vector3(-3.5f, 5, 7), target.position);
    }

    [Fact]
    public void TheCameraFollowsBallOneOnceTheTutorialIsClosedAndGoesHomeAfterTheIntro()
    {
        Boot.Fresh();
        // Open rather than Play leaves the tutorial up. For a second, the camera stays where it
        // started.
        Level.Open(1, 1);
        Transform view = LevelScene.cameraLevel.transform;
        Vector3 home = view.position;
        EngineHost.Seconds(1);
        Assert.Equal(home, view.position);
        // Closing the tutorial starts the intro. 1.2 s later, goBack is false and the camera is
        // within 0.5 of ball holder 0 plus (0, 0.1, -0.3).
        LevelScene.tutorials.transform.GetChild(0).GetComponent<FeaturesTutorials>().OnClickLevel();
        EngineHost.Seconds(1.2f);
        Assert.False(CameraMovement.cameraMovement.goBack);
        Assert.True(Vector3.Distance(LevelScene.preBalls[0].transform.position + new Vector3(0, 0.1f, -0.3f), view.position) < 0.5f);
        // Frames are stepped until goBack turns true. Two more seconds bring the camera back to
        // where it started.
        Level.Until(() => CameraMovement.cameraMovement.goBack);
        EngineHost.Seconds(2);
        Near(home, view.position);
    }

    [Fact]
    public void SpikesAndTheBombHurtTheBallsAndADeadBallLeavesTheCount()
    {
        Boot.Fresh();
        Level.Play(2, 2);
        GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
        LifeBall life = balls[0].GetComponent<LifeBall>();
        // The life bar is child 0 of ball holder 0 and stays hidden until a hit.
        GameObject bar = LevelScene.preBalls[0].transform.GetChild(0).gameObject;
        Assert.False(bar.activeSelf);
        // A second enter with no exit in between costs no life. After an exit, the next enter
        // takes life from 2 to 1.
        Level.Touch(balls[0], LevelScene.spike01, "OnCollisionEnter");
        Level.Touch(balls[0], LevelScene.spike01, "OnCollisionEnter");
        Assert.Equal(2, life.life);
        Assert.True(bar.activeSelf);
        // The bar's slider shows the life value.
        Assert.Equal(2, bar.transform.GetChild(0).GetComponent<Slider>().value);
        Level.Touch(balls[0], LevelScene.spike01, "OnCollisionExit");
        Level.Touch(balls[0], LevelScene.spike01, "OnCollisionEnter");
        Assert.Equal(1, life.life);
        // 3.1 s after the last hit, the bar is hidden again.
        EngineHost.Seconds(3.1f);
        Assert.False(bar.activeSelf);
        // A hurt plays either of the animal's two hurt clips.
        HashSet<string> heard = new HashSet<string>();
        // ChangeLife(0) is called ten times, and each time the clip of the last AudioSource on
        // ManagerAudio is read. Over ten calls, both hurt clips are expected to show up.
        for (int i = 0; i < 10; i++)
        {
            life.ChangeLife(0);
            AudioSource[] sources = ManagerAudio.managerAudio.gameObject.GetComponents<AudioSource>();
            heard.Add(sources[sources.Length - 1].clip.name);
        }
        Assert.Equal(new[] { "guepardo_3", "guepardo_4" }, heard.OrderBy(n => n));

        // A second bomb's blast on the dead ball takes it off the count no second time.
        GameObject second = UnityEngine.Object.Instantiate(LevelScene.bomb, LevelScene.bomb.transform.parent);
        // The copy of the bomb under the same parent gives a second blast source. With both bombs
        // touched, a stay at 2 s still leaves life at 1, and a stay at 2.2 s kills the ball.
        Level.Touch(balls[0], LevelScene.bomb, "OnCollisionEnter");
        Level.Touch(balls[0], second, "OnCollisionEnter");
        Level.Touch(balls[0], LevelScene.bomb, "OnTriggerStay");
        EngineHost.Seconds(2);
        Level.Touch(balls[0], LevelScene.bomb, "OnTriggerStay");
        Assert.Equal(1, life.life);
        EngineHost.Seconds(0.2f);
        Level.Touch(balls[0], LevelScene.bomb, "OnTriggerStay");
        Assert.True(life.death);
        // World 2 plays two balls, so a dead ball leaves ballsInScene at 1. The copy's stay after
        // death must not lower it again.
        Level.Touch(balls[0], second, "OnTriggerStay");
        EngineHost.Seconds(1.1f);
        Assert.Equal(1, Level.Mission.ballsInScene);
        EngineHost.Seconds(1);
        // Another second later, both the dead ball and the first bomb have been removed.
        Assert.True(balls[0] == null);
        Assert.True(LevelScene.bomb == null);

        // Spike 2 kills the second ball with one enter. With no ball left, the game-over panel
        // opens 1.1 s later.
        Level.Touch(balls[1], LevelScene.spike02, "OnCollisionEnter");
        Assert.True(balls[1].GetComponent<LifeBall>().death);
        EngineHost.Seconds(1.1f);
        Assert.Equal(0, Level.Mission.ballsInScene);
        Assert.True(LevelScene.buttons.panelGameOver.activeSelf);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void BoostersLaunchTheBallAfterTheirTimeWithTheSoundOfTheirNameAndATeleportMovesIt()
    {
        Boot.Fresh();
        Level.Play(1, 2);
        GameObject ball = Level.Ball;
        Rigidbody body = ball.GetComponent<Rigidbody>();
        // Clip names for propellers 0 to 2, in that order.
        string[] clips = { "sfx_3", "sfx_14", "sfx_15" };
        for (int i = 0; i < clips.Length; i++)
        {
            float start = Time.time;
            // The stay contact is re-sent every frame until the vertical speed passes i*5. Booster
            // i therefore ends at (i+1)*5: 5, 10, then 15.
            Level.Until(() =>
            {
                Level.Touch(ball, LevelScene.propellers[i], "OnTriggerStay");
                return body.velocity.y > i * 5;
            });
            // The countdown drops once at once, then once a second.
            Assert.InRange(Time.time - start, 1, 2);
            Assert.Equal((i + 1) * 5, body.velocity.y);
            Assert.True(Sounding(clips[i]));
        }

        // A teleport enter is expected to move the ball to (5, 0, -5) and play sfx_4.
        Level.Touch(ball, LevelScene.teleport);
        Near(new Vector3(5, 0, -5), ball.transform.position);
        Assert.True(Sounding("sfx_4"));
    }

    [Fact]
    public void APatrolReachesItsWaypointsInTurnAndAPlatformCarriesTheBall()
    {
        Boot.Fresh();
        Level.Play(1, 2);
        // HitosPatronMovimiento holds the patrol's waypoint objects, and a distance under 0.02
        // counts as reached. One frame after waypoint 1, sfx_8 is not playing; one frame after the
        // return to waypoint 0, it is.
        GameObject[] stops = LevelScene.spike02.GetComponent<ComportamientoPatron>().HitosPatronMovimiento;
        Transform spike = LevelScene.spike02.transform;
        Level.Until(() => Vector3.Distance(spike.position, stops[1].transform.position) < 0.02f);
        EngineHost.Frame();
        Assert.False(Sounding("sfx_8"));
        Level.Until(() => Vector3.Distance(spike.position, stops[0].transform.position) < 0.02f);
        EngineHost.Frame();
        Assert.True(Sounding("sfx_8"));

        GameObject ball = Level.Ball;
        Transform platform = LevelScene.movingPlatform.transform;
        // While the ball is in the platform's trigger, it keeps its offset from the platform over
        // 3 s of movement. After the exit, it stays where it was for a second.
        Level.Touch(ball, LevelScene.movingPlatform, "OnTriggerStay");
        Vector3 offset = ball.transform.position - platform.position, from = platform.position;
        EngineHost.Seconds(3);
        Assert.True(Vector3.Distance(from, platform.position) > 1);
        Near(platform.position + offset, ball.transform.position);
        Level.Touch(ball, LevelScene.movingPlatform, "OnTriggerExit");
        Vector3 left = ball.transform.position;
        EngineHost.Seconds(1);
        Assert.Equal(left, ball.transform.position);
    }

    [Fact]
    public void ButtonsOpenTheDoorTriggerItTwiceAndTurnTheMillWhoseLoopStopsWithTime()
    {
        Boot.Fresh();
        Level.Play(1, 2);
        GameObject ball = Level.Ball;
        // Button 1 puts the door in its Button state, which still holds at 0.9 s and has changed
        // to Button2 by 1.1 s.
        Level.Touch(ball, LevelScene.objectButtons[1]);
        EngineHost.Frame();
        Assert.True(LevelScene.door.GetCurrentAnimatorStateInfo(0).IsName("Button"));
        EngineHost.Seconds(0.9f);
        Assert.True(LevelScene.door.GetCurrentAnimatorStateInfo(0).IsName("Button"));
        EngineHost.Seconds(0.2f);
        Assert.True(LevelScene.door.GetCurrentAnimatorStateInfo(0).IsName("Button2"));

        // Button 0 sets the door back to Button and plays sfx_5 and sfx_13 together.
        Level.Touch(ball, LevelScene.objectButtons[0]);
        EngineHost.Frame();
        Assert.True(LevelScene.door.GetCurrentAnimatorStateInfo(0).IsName("Button"));
        Assert.True(Sounding("sfx_5"));
        Assert.True(Sounding("sfx_13"));

        Transform mill = LevelScene.mill.transform;
        // Button 2 starts the mill, which turns 30 degrees about z in one second.
        Level.Touch(ball, LevelScene.objectButtons[2]);
        EngineHost.Frame();
        float angle = mill.eulerAngles.z;
        EngineHost.Seconds(1);
        Assert.Equal(angle + 30, mill.eulerAngles.z, 1);
        Assert.True(Sounding("sfx_12"));
        // Two frames after a pause, the loop sound has stopped and the mill has not turned. A
        // second PauseScene brings the sound back.
        LevelScene.buttons.PauseScene();
        EngineHost.Frames(2);
        Assert.False(Sounding("sfx_12"));
        Assert.Equal(angle + 30, mill.eulerAngles.z, 1);
        LevelScene.buttons.PauseScene();
        EngineHost.Frames(2);
        Assert.True(Sounding("sfx_12"));

        // A second mill's loop takes the place of the first, and leaving the level ends it.
        RotateMolino second = UnityEngine.Object.Instantiate(LevelScene.mill, mill.parent).GetComponent<RotateMolino>();
        // The copy gets one frame before girar is set on it, then two frames of turning.
        // ChargeMain and two frames then leave the level, after which sfx_12 no longer plays.
        EngineHost.Frame();
        second.girar = true;
        EngineHost.Frames(2);
        LevelScene.buttons.ChargeMain();
        EngineHost.Frames(2);
        Assert.False(Sounding("sfx_12"));
    }

    [Fact]
    public void PropsSpinAndTheTextureScrolls()
    {
        Boot.Fresh();
        Level.Play(1, 2);
        // In 0.4 s, both rotators gain 6 degrees (15 a second) and coin 0 gains 72 (180 a second).
        // The coin check wraps with % 360 because Euler angles are read back within 0..360.
        Vector3 y = LevelScene.rotatorY.transform.eulerAngles, z = LevelScene.rotatorZ.transform.eulerAngles;
        Vector3 coin = LevelScene.coins[0].transform.eulerAngles;
        EngineHost.Seconds(0.4f);
        Assert.Equal(y.y + 6, LevelScene.rotatorY.transform.eulerAngles.y, 1);
        Assert.Equal(z.z + 6, LevelScene.rotatorZ.transform.eulerAngles.z, 1);
        Assert.Equal((coin.y + 72) % 360, LevelScene.coins[0].transform.eulerAngles.y, 1);
        // The scroll offset is expected to be half the elapsed game time, checked to 4 decimals.
        Assert.Equal(Time.time * 0.5f, LevelScene.scroll.GetComponent<Renderer>().material.mainTextureOffset.x, 4);
    }
}
