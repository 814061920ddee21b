/*
 * Checks the yahtzee effects on a training board: particles move downward once emitted, and the
 * three effect objects share the board's scale.
 */
using UnityEngine;
using Xunit;

public class MotionTests
{
    [Fact]
    public void GravityParticlesFall()
    {
        Game.StartReturning();
        Game.Click("TrainingButton");
        Game.Wait(2);
        GameObject emitter = Host.Find("Particles0");
        emitter.SetActive(true);
        emitter.GetComponent<ParticleEmitterCustom>().ActivatePreparedParticles(0);
        Game.Wait(0.5f);
        RectTransform particle = emitter.transform.GetChild(0).GetComponent<RectTransform>();
        Assert.True(particle.gameObject.activeSelf);
        Assert.True(particle.anchoredPosition.y < -40, "fell to " + particle.anchoredPosition.y);
    }

    [Fact]
    public void YahtzeeAnimationIsScaledWithTheBoard()
    {
        Game.StartReturning();
        Assert.True(StaticData.bannerLoaded);
        Game.Click("TrainingButton");
        Game.Wait(2);
        float scale = Host.Find("Particles0").transform.localScale.x;
        // A scale under 1 shows the board was shrunk, and both effects must follow it exactly.
        Assert.True(scale < 1);
        Assert.Equal(scale, Host.Find("YahtzeeLetters").transform.localScale.x);
        Assert.Equal(scale, Host.Find("YahtzeeParticles").transform.localScale.x);
    }
}
