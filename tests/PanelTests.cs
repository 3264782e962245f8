/*
 * Exercises PanelMgr's open and close animations and its lock panel, SceneMgr's scene history and
 * the UIViewport camera inside the test process, stepping time with Player.Frame. Wait, Last and
 * Place are the shared helpers, and BattleRuleTests also uses Wait.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Calls the game's classes in-process, in the stand-in's one static world.
public class PanelTests
{
    internal static void Wait(float seconds)
    {
        // Runs frames while i < seconds / deltaTime, so a fractional quotient rounds up: a
        // quotient of 2.5 runs 3 frames.
        for (int i = 0; i < seconds / Player.deltaTime; i++) Player.Frame();
    }

    /// <summary>
    /// The latest object of that name in Player.objects, since a reopened panel may be a new
    /// object.
    /// </summary>
    static GameObject Last(string name) { return Player.objects.Last(o => o.name == name); }

    /// <summary>
    /// Local position and scale joined by a space, e.g. 0,0,0 1,1,1.
    /// </summary>
    static string Place(GameObject go) { return go.transform.localPosition + " " + go.transform.localScale; }

    [Fact]
    public void EachShowStyleOpensFromItsStartAndClosesBackThenHides()
    {
        // Per style: the place one frame after opening, after 0.2 s more, and after closing plus
        // 0.2 s; DownToSlide, for one, starts near y -360, rests at 1,1,1 and leaves to y -400.
        Dictionary<PanelShowStyle, string[]> places = new Dictionary<PanelShowStyle, string[]>
        {
            { PanelShowStyle.None, new[] { "0,0,0 1,1,1", "0,0,0 1,1,1", "0,0,0 1,1,1" } },
            { PanelShowStyle.Nomal, new[] { "0,0,0 1,1,1", "0,0,0 1,1,1", "0,0,0 1,1,1" } },
            { PanelShowStyle.CenterScaleBigNomal, new[] { "0,0,0 0.1,0.1,0.1", "0,0,0 1,1,1", "0,0,0 0,0,0" } },
            { PanelShowStyle.LeftToSlide, new[] { "-629.9,0.1,0.1 1,1,1", "1,1,1 1,1,1", "-700,0,0 1,1,1" } },
            { PanelShowStyle.RightToSlide, new[] { "630.1,0.1,0.1 1,1,1", "1,1,1 1,1,1", "700,0,0 1,1,1" } },
            { PanelShowStyle.DownToSlide, new[] { "0.1,-359.9,0.1 1,1,1", "1,1,1 1,1,1", "0,-400,0 1,1,1" } },
            { PanelShowStyle.UpToSlide, new[] { "0.1,360.1,0.1 1,1,1", "1,1,1 1,1,1", "0,400,0 1,1,1" } },
        };
        foreach (KeyValuePair<PanelShowStyle, string[]> style in places)
        {
            PanelMgr.Instance.OpenPannel(PanelType.UserInfo, style.Key, ArchorPos.Center);
            GameObject panel = Last("UserInfo");
            Player.Frame();
            Assert.Equal(style.Value[0], Place(panel));
            Wait(0.2f);
            Assert.Equal(style.Value[1], Place(panel));

            PanelMgr.Instance.ClosePannel(PanelType.UserInfo, style.Key);
            Player.Frame();
            // One frame after closing, the panel is still shown only for styles that animate, that
            // is where the first two places differ; None and Nomal hide it at once.
            Assert.Equal(style.Value[0] != style.Value[1], panel.activeInHierarchy);
            Wait(0.2f);
            Assert.Equal(style.Value[2], Place(panel));
            Assert.False(panel.activeInHierarchy);
            // Whatever the style, a closed panel ends inactive and gone from Player.objects.
            Assert.DoesNotContain(panel, Player.objects);
        }
    }

    [Fact]
    public void OpeningAnOpenTypeOrClosingAClosedOneDoesNothingAndTheLockGoesWithItsPanel()
    {
        PanelMgr.Instance.OpenPannel(PanelType.UserInfo, PanelShowStyle.None, ArchorPos.Center);
        GameObject panel = Last("UserInfo");
        // A second open of an open type creates nothing, so the same object stays the latest
        // UserInfo; the second close likewise does nothing.
        PanelMgr.Instance.OpenPannel(PanelType.UserInfo, PanelShowStyle.None, ArchorPos.Center);
        Assert.Same(panel, Last("UserInfo"));
        PanelMgr.Instance.ClosePannel(PanelType.UserInfo, PanelShowStyle.None);
        PanelMgr.Instance.ClosePannel(PanelType.UserInfo, PanelShowStyle.None);
        Assert.False(panel.activeInHierarchy);

        PanelMgr.Instance.OpenPannel(PanelType.ConfigMenu, PanelShowStyle.CenterScaleBigNomal, ArchorPos.Center, 1, "tip");
        Wait(0.2f);
        // The ConfigMenu dialog becomes the lock panel once opened.
        Assert.Same(PanelMgr.mConfigMenu, PanelMgr.Instance.mLockPanel);
        PanelMgr.Instance.ClosePannel(PanelType.ConfigMenu, PanelShowStyle.CenterScaleBigNomal);
        Player.Frame();
        // The lock outlasts the close by at least a frame and is cleared once the 0.2 s close
        // animation has run.
        Assert.NotNull(PanelMgr.Instance.mLockPanel);
        Wait(0.2f);
        Assert.Null(PanelMgr.Instance.mLockPanel);
    }

    [Fact]
    public void ReturningToTheLastSceneReopensItAndDropsBothEntries()
    {
        // A frame runs after the SceneMgr component is added, before SceneMgr.Instance is used.
        new GameObject("SceneMgr").AddComponent<SceneMgr>();
        Player.Frame();
        SceneMgr.Instance.ReplaceScene(SceneType.MainMenu);
        SceneMgr.Instance.ReplaceScene(SceneType.MailMenu);
        GameObject mail = Last("MailMenu");

        // Returning hides and removes MailMenu and reopens MainMenu with its SceneMain child; both
        // history entries are dropped, so another return throws.
        SceneMgr.Instance.ReturnLastScene();
        Player.Frame();

        Assert.False(mail.activeInHierarchy);
        Assert.DoesNotContain(mail, Player.objects);
        Assert.True(Last("MainMenu").activeInHierarchy);
        Assert.NotNull(Last("MainMenu").transform.Find("SceneMain"));
        Assert.Throws<ArgumentOutOfRangeException>(() => SceneMgr.Instance.ReturnLastScene());
    }

    [Fact]
    public void TheViewportCameraTakesThePartOfTheScreenBetweenItsCornersOrIsDisabled()
    {
        Camera source = new GameObject("Source").AddComponent<Camera>();
        // The source camera looks from z -10 at corners placed at (-2,1,0) and (4,-3,0).
        source.transform.position = new Vector3(0, 0, -10);
        GameObject topLeft = new GameObject("TopLeftCorner"), bottomRight = new GameObject("BottomRightCorner");
        topLeft.transform.position = new Vector3(-2, 1, 0);
        bottomRight.transform.position = new Vector3(4, -3, 0);
        Camera cam = new GameObject("Viewport").AddComponent<Camera>();
        UIViewport viewport = cam.gameObject.AddComponent<UIViewport>();
        viewport.sourceCamera = source;
        viewport.topLeft = topLeft.transform;
        viewport.bottomRight = bottomRight.transform;
        // fullSize times the rect's height fraction must give the orthographic size, so a rect
        // half the screen tall gives 1.
        viewport.fullSize = 2;

        Player.Frame();
        Vector3 tl = source.WorldToScreenPoint(topLeft.transform.position), br = source.WorldToScreenPoint(bottomRight.transform.position);
        // The rect is the corners' screen points as fractions of the screen: x from the top-left
        // corner, y from the bottom-right, width and height from their differences, checked to
        // four decimals.
        Assert.Equal(tl.x / Screen.width, cam.rect.x, 4);
        Assert.Equal(br.y / Screen.height, cam.rect.y, 4);
        Assert.Equal((br.x - tl.x) / Screen.width, cam.rect.width, 4);
        Assert.Equal((tl.y - br.y) / Screen.height, cam.rect.height, 4);
        Assert.Equal(2 * cam.rect.height, cam.orthographicSize, 4);
        Assert.True(cam.enabled);

        // With the top-left corner inactive the camera must be switched off after the next frame.
        topLeft.SetActive(false);
        Player.Frame();
        Assert.False(cam.enabled);
    }
}
