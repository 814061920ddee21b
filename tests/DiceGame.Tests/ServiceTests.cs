using System;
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
        Game.Wait(91.1f);
        Assert.Equal("music 2", music.clip.name);
        Game.Click("SettingsButton");
        Assert.Equal("woosh", SoundManager.instance.AS1.clip.name);
        Assert.True(SoundManager.instance.AS1.isPlaying);
    }

    [Fact]
    public void AnalyticsCountsScreensClicksPurchasesAndRetention()
    {
        string prefs = Game.Start();
        PlayerPrefs.SetString("install_date", DateTime.UtcNow.AddDays(-6).ToString("yyyy-MM-dd"));
        PlayerPrefs.SetString("cperc", "[[\"unit\",0.5]]");
        string launch = Game.Printed(() => { Game.Start(prefs); Game.Wait(5); });
        Assert.Contains("GA screen: menu", launch);
        Assert.Matches("D3(.|\n)*D4(.|\n)*D5(.|\n)*D6", launch);
        Assert.DoesNotContain("D7", launch);
        Assert.Contains("AppLovin", launch);

        string clicks = Game.Printed(() =>
        {
            Analytics.instance.SendClick("admob", "pub/unit");
            Analytics.instance.SendClick("admob", "pub/unit");
            Game.Wait(11);
            Analytics.instance.SendClick("admob", "pub/other");
        });
        Assert.Single(Regex.Matches(clicks, "ad_click_loop "));
        Assert.Single(Regex.Matches(clicks, "ad_click_loop_2"));
        Assert.Single(Regex.Matches(clicks, "ecommerce_purchase"));
        Assert.Equal(2, PlayerPrefs.GetInt("acicount"));
    }
}
