/*
 * Checks the background services through what they play and print: music clips taking turns and
 * sounds played by name, the analytics and tracking messages of a launch and of banner taps, and
 * the retry of a session registration that got no answer.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ServiceTests
{
    [Fact]
    public void MusicPlaysItsClipsInTurnAndSoundsPlayByName()
    {
        Game.StartReturning();
        AudioSource music = MusicManager.instance.AS;
        Assert.Equal("music 1", music.clip.name);
        Assert.True(music.isPlaying);
        // Past the first clip's length, so the second one has started.
        Game.Wait(91.1f);
        Assert.Equal("music 2", music.clip.name);
        Game.Click("SettingsButton");
        Assert.Equal("woosh", SoundManager.instance.AS1.clip.name);
        Assert.True(SoundManager.instance.AS1.isPlaying);
    }

    /// <summary>From the start: the tracking stand-in's reply is kept and sent back at the next
    /// launch, retention events go out, and taps on the banner are clicks, a repeat within 10 s
    /// dropped.</summary>
    [Fact]
    public void AnalyticsKeepsTheTrackingReplyAndCountsBannerClicksAndRetention()
    {
        string prefs = Game.Start();
        Assert.True(PlayerPrefs.HasKey("countrycode"));
        Assert.True(PlayerPrefs.HasKey("cohortid"));
        Assert.Contains("YOUR_BANNER_UNIT_ID", PlayerPrefs.GetString("cperc"));
        // An install six days ago makes the next launch send the day 3 to 6 retention events but
        // not day 7.
        PlayerPrefs.SetString("install_date", DateTime.UtcNow.AddDays(-6).ToString("yyyy-MM-dd"));
        string cohort = PlayerPrefs.GetString("cohortid");
        string launch = Game.Printed(() => { Game.Start(prefs); Game.Wait(5); });
        // The values stored from the first launch's reply come back in the session message.
        Assert.Contains("Tracking: session g=dicegame v=1.0 i=" + PlayerPrefs.GetString("install_date") + " cc=" + PlayerPrefs.GetString("countrycode") + " cid=" + cohort, launch);
        Assert.Contains("GA screen: menu", launch);
        Assert.Matches("D3(.|\n)*D4(.|\n)*D5(.|\n)*D6", launch);
        Assert.DoesNotContain("D7", launch);
        Assert.Contains("AppLovin", launch);

        // Two taps in a row count as one click.
        string clicks = Game.Printed(() => { Game.Click("Banner"); Game.Click("Banner"); });
        Assert.Single(Regex.Matches(clicks, "ad_click_loop "));
        Assert.Single(Regex.Matches(clicks, "ecommerce_purchase"));
        Assert.Single(Regex.Matches(clicks, "Tracking: click n=admob p=YOUR_BANNER_UNIT_ID c=" + cohort));
        // After 11 s, past the 10 s window, a tap counts again as a second click.
        clicks = Game.Printed(() => { Game.Wait(11); Game.Click("Banner"); });
        Assert.Contains("ad_click_loop_2", clicks);
    }

    [Fact]
    public void SessionRegistrationWithoutAnAnswerIsTriedAgainThirtySecondsLater()
    {
        string tracking = TrackingServer.Start();
        // Port 0 lets the system pick a free port; stopping the listener leaves nothing answering
        // there, so registration gets no reply.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        WWW.addresses[Host.TrackingHost] = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        try
        {
            Game.Start();
            Game.Wait(29);
            // Still unregistered after 29 s, since no answer came.
            Assert.False(PlayerPrefs.HasKey("countrycode"));
            WWW.addresses[Host.TrackingHost] = tracking;
            // The retry at 30 s reaches the real server and stores the reply.
            Game.Wait(2);
            Assert.True(PlayerPrefs.HasKey("countrycode"));
        }
        finally { WWW.addresses[Host.TrackingHost] = tracking; }
    }
}
