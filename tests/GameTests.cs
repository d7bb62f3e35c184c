/*
 * Plays the game end to end through Program.Begin and Program.Command, with commands such as "0.5
 * right" or "click Pause", then checks the scene by finding objects by name and reading their
 * components. Play sets the frame length, starts the program and clicks Play, and every test calls
 * it first; because Time.deltaTime lives in a static field, this also resets a 30 fps length left
 * by an earlier test to 1/60. Part and Bubble are read-only helpers over named objects and the
 * player's children. Each frame-rate check compares against a figure measured at 60 fps within the
 * same test.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each thing the game does, played through the start's own levels and input.
/// The engine keeps its state in statics, so these run one at a time, in one class.
/// </summary>
public class GameTests
{
    // Starts the game with frames of the given length, 1/60 s unless told.
    static GameObject Play(float a_frameTime = 1.0f / 60.0f)
    {
        Time.deltaTime = a_frameTime;
        Program.Begin();
        Program.Command("click Play");
        return GameObject.Find("Player");
    }

    /// <summary>
    /// Finds the object by name on each call, so it reads whatever object holds that name in the
    /// scene as it stands now.
    /// </summary>
    static T Part<T>(string a_name) where T : Component
    {
        return GameObject.Find(a_name).GetComponent<T>();
    }

    static string Bubble(GameObject a_player)
    {
        // Child 7 of the player is the speech bubble; the banter test reads it through this
        // helper.
        Transform bubble = a_player.transform.GetChild(7);
        // A disabled renderer reports "hidden" whatever clip the animator still holds, so a test
        // can tell a shown line from a hidden one.
        return bubble.GetComponent<SpriteRenderer>().enabled ? bubble.GetComponent<Animator>().clip : "hidden";
    }

    [Fact]
    public void MenuPlayLoadsTheLevelAndQuitQuits()
    {
        Play();
        Assert.Equal(1, Application.loadedLevel);
        // Restarts the program, so Quit is clicked from a fresh start rather than from level 1.
        Program.Begin();
        Program.Command("click Quit");
        Assert.True(Engine.m_quit);
    }

    [Fact]
    public void WalkingTurningRunningAndFootsteps()
    {
        GameObject player = Play();
        Program.Command("0.5 right");
        float walked = player.transform.position.x;
        Assert.True(walked > 4.0f);
        // Child 6 of the player holds the footstep sound.
        Assert.True(player.transform.GetChild(6).GetComponent<AudioSource>().isPlaying);
        Program.Command("0.5 left shift");
        // Worked example: if the walk reached x = 4.5, the player must end left of -2, so running
        // back for the same 0.5 s covers more than 6.5 units against the walk's 4.5.
        Assert.True(walked - player.transform.position.x > walked + 2.0f);
        Assert.True(player.transform.localScale.x < 0.0f);
        Program.Command("0.1");
        Assert.False(player.transform.GetChild(6).GetComponent<AudioSource>().isPlaying);
        // At 30 fps the walk covers the same ground.
        player = Play(1.0f / 30.0f);
        Program.Command("0.5 right");
        // Checked to three decimal places, so the distance must scale with the frame length: half
        // as many frames, each twice as long.
        Assert.Equal(walked, player.transform.position.x, 3);
    }

    [Fact]
    public void JumpingOnlyFromTheGround()
    {
        GameObject player = Play();
        Program.Command("0.1 space");
        Assert.True(player.transform.position.y > 1.0f);
        // Only 0.1 s after the jump, the upward speed is already asserted below 9.
        Assert.True(player.rigidbody2D.velocity.y < 9.0f);
        Program.Command("1");
        // After one more second the player is back at 0.5, the same height the broken-ladder climb
        // keeps.
        Assert.Equal(0.5f, player.transform.position.y, 3);
    }

    [Fact]
    public void LaddersClimbButTheBrokenOneDoesNot()
    {
        GameObject player = Play();
        Program.Command("0.96 right");
        Program.Command("1 up");
        float climbed = player.transform.position.y;
        Assert.True(climbed > 5.0f);
        Assert.Equal(0.0f, player.rigidbody2D.gravityScale);
        Program.Command("1 down");
        Program.Command("0.48 right");
        Program.Command("1 up");
        // A further 0.48 right leads to the broken ladder, where holding up for a full second
        // leaves the height unchanged.
        Assert.Equal(0.5f, player.transform.position.y, 3);
        // At 30 fps the climb goes as high.
        player = Play(1.0f / 30.0f);
        Program.Command("0.96 right");
        Program.Command("1 up");
        Assert.Equal(climbed, player.transform.position.y, 3);
    }

    [Fact]
    public void TheSwitchDropsThreeClimbableLaddersOnce()
    {
        GameObject player = Play();
        Program.Command("1.92 right");
        // Reaching the switch makes LadderDrop1 a body that is no longer kinematic, so it starts
        // to fall.
        Assert.False(GameObject.Find("LadderDrop1").rigidbody2D.isKinematic);
        Assert.Equal("SwitchOn", Part<MeshRenderer>("Switch").material.mainTexture.name);
        Program.Command("4");
        for (int i = 1; i <= 3; ++i)
        {
            GameObject ladder = GameObject.Find("LadderDrop" + i);
            // Each dropped ladder comes to rest at y = 3 and is then kinematic and a trigger, so
            // it can be climbed.
            Assert.Equal(3.0f, ladder.transform.position.y, 3);
            Assert.True(ladder.rigidbody2D.isKinematic && ladder.GetComponent<BoxCollider2D>().isTrigger);
        }
        Program.Command("0.48 right");
        Program.Command("1 up");
        Assert.True(player.transform.position.y > 5.0f);
    }

    [Fact]
    public void CountdownEndsInAFadeAndAReload()
    {
        GameObject player = Play();
        Program.Command("1");
        // The countdown starts at 180, so one second shows 179.
        Assert.Equal("Time left:\n179", Part<Text>("TimeLeft").text);
        Program.Command("181");
        // After 182 seconds in all, the display stays at 0 rather than going negative.
        Assert.Equal("Time left:\n0", Part<Text>("TimeLeft").text);
        Assert.True(Part<Image>("FadeObject").material.color.a > 0.5f);
        Program.Command("5");
        // Five seconds after the fade, a new Player object exists and level 1 is loaded again.
        Assert.NotSame(player, GameObject.Find("Player"));
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void PauseStopsTimeAndPlayerUntilContinueAndMenuLeaves()
    {
        GameObject player = Play();
        Program.Command("click Pause");
        Assert.NotNull(GameObject.Find("PauseMenuPanel"));
        Program.Command("2 right");
        Assert.Equal(0.0f, player.transform.position.x);
        // Two paused seconds leave both the position and the countdown untouched.
        Assert.Equal("Time left:\n180", Part<Text>("TimeLeft").text);
        Program.Command("click Continue");
        Program.Command("2 right");
        Assert.Null(GameObject.Find("PauseMenuPanel"));
        Assert.True(player.transform.position.x > 10.0f);
        // Only the two seconds after Continue count, so the timer reads 178.
        Assert.Equal("Time left:\n178", Part<Text>("TimeLeft").text);
        Program.Command("click Pause");
        Program.Command("click Menu");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void TheExitStopsTheCountdownFadesAndQuitsAndEscapeQuits()
    {
        Play();
        Program.Command("2.2 right shift");
        string timeLeft = Part<Text>("TimeLeft").text;
        Program.Command("10");
        Assert.True(Engine.m_quit);
        // The countdown text is frozen from the moment the exit is reached.
        Assert.Equal(timeLeft, Part<Text>("TimeLeft").text);
        // The fade ends fully opaque black before the quit.
        Assert.True(Part<Image>("FadeObject").material.color == Color.black);
        Play();
        Program.Command("0.1 escape");
        Assert.True(Engine.m_quit);
    }

    [Fact]
    public void BanterIntroTauntsBrokenLadderExitAndHiding()
    {
        GameObject player = Play();
        Program.Command("10.1");
        Assert.Equal("IntroLine", player.transform.GetChild(7).GetComponent<SpriteRenderer>().sprite.name);
        Program.Command("3");
        // The seventh dead end starts the taunts again.
        string[] taunts = { "Rest", "HurryUp", "Nope", "Really", "Excruciating", "Off", "WrongWay", "Rest" };
        foreach (string taunt in taunts)
        {
            Program.Command("0.4 right");
            Assert.Equal(taunt, Bubble(player));
            Program.Command("0.4 left");
        }
        Program.Command("1.44 right");
        Assert.Equal("Broken", Bubble(player));
        Program.Command("3.1");
        Assert.Equal("hidden", Bubble(player));
        Program.Command("1.92 right");
        Assert.Equal("Free", Bubble(player));
    }

    [Fact]
    public void IntroTextShowsTwoSpritesThenGoes()
    {
        Play();
        SpriteRenderer intro = Part<SpriteRenderer>("StartText");
        Program.Command("1");
        Assert.False(intro.enabled);
        Program.Command("0.6");
        Assert.True(intro.enabled);
        Assert.Equal("StartText1", intro.sprite.name);
        Program.Command("3.5");
        Assert.Equal("StartText2", intro.sprite.name);
        Program.Command("3");
        // The StartText component is removed, while the object itself stays in the scene with its
        // renderer off.
        Assert.Null(GameObject.Find("StartText").GetComponent<StartText>());
        Assert.False(intro.enabled);
    }

    [Fact]
    public void HintTextHoldsThenFades()
    {
        Play();
        Program.Command("1.9");
        // At 1.9 s the hint is still fully opaque, and one second later it has faded below 0.9.
        Assert.Equal(1.0f, Part<Text>("Hint").color.a);
        Program.Command("1");
        Assert.True(Part<Text>("Hint").color.a < 0.9f);
    }

    [Fact]
    public void TheLevelFadesInFromBlack()
    {
        Play();
        Assert.True(Part<Image>("FadeObject").material.color.a > 0.9f);
        Program.Command("5");
        // Five seconds in, the fade image is fully transparent.
        Assert.True(Part<Image>("FadeObject").material.color == Color.clear);
    }

    [Fact]
    public void TheCameraFollowsOnXAndYAndKeepsItsZ()
    {
        GameObject player = Play();
        Program.Command("1 right");
        Program.Command("0.1");
        Vector3 view = GameObject.Find("Main Camera").transform.position;
        Assert.Equal(player.transform.position.x, view.x);
        Assert.Equal(player.transform.position.y, view.y);
        // The camera copies the player's x and y exactly but keeps z at -10.
        Assert.Equal(-10.0f, view.z);
    }
}
