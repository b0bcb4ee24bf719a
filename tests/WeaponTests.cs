/*
 * Checks slot picking by number keys and scroll wheel, buying slot 8 and the form HatNum chooses
 * for it, and what each gun fires.
 */
using UnityEngine;
using Xunit;
using static Play;

public class WeaponTests
{
    [Fact]
    public void KeysAndWheelPickTheSlotAndSlot8IsBought()
    {
        Load(0);
        WeaponHolder holder = WeaponHolder.instance;
        Run("Alpha3");
        Assert.Equal(new[] { 2 }, ActiveSlots());
        Run("ScrollDown");
        Run("ScrollDown");
        Run("ScrollDown");
        // Alpha3 selects slot 2; scrolling down goes to 1, then 0, then wraps to 10, and scrolling
        // up from 10 wraps to 0.
        Assert.Equal(new[] { 10 }, ActiveSlots());
        Run("ScrollUp");
        Assert.Equal(new[] { 0 }, ActiveSlots());
        Run("Alpha8");
        Run("ScrollUp");
        // From slot 7 one ScrollUp lands on 9, passing over unbought slot 8.
        Assert.Equal(9, holder.selectWeapon);

        SunManager.Instance.SunNum = 150;
        Run("Alpha9");
        Assert.Equal(new[] { 8 }, ActiveSlots());
        Assert.Equal("50", UIManager.Instance.SunNumText.text);
        // Slot 8 costs 100, taking sun from 150 to 50; with HatNum 0 it shows wdss, and with
        // HatNum 1 reselecting it shows jqss at no further cost.
        Assert.True(holder.WdTrue && holder.wdss.activeSelf && !holder.jqss.activeSelf);
        holder.HatNum = 1;
        Run("Alpha1");
        Run("Alpha9");
        Assert.Equal(50, SunManager.Instance.SunNum);
        Assert.True(holder.jqss.activeSelf && !holder.wdss.activeSelf);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void GunsFireTheirBullets()
    {
        Load(0);
        Run("*30");
        Run("J");
        GameObject[] bullets = Tagged("zidan");
        Assert.Equal(3, bullets.Length);
        foreach (GameObject bullet in bullets)
        {
            var zidan = bullet.GetComponent<Zidan>();
            var body = bullet.GetComponent<Rigidbody>();
            // Each of the three zidan has Dam 2, dragRatio 10, desTime 2, mass 1 and a speed of 10
            // to 20 within about 5 degrees of forward; none is left after 125 steps.
            Assert.Equal((2, 10, 2f, 1f), (zidan.Dam, zidan.dragRatio, zidan.desTime, body.mass));
            Assert.InRange(body.velocity.magnitude, 10f, 20f);
            Assert.InRange(Vector3.Angle(Vector3.forward, body.velocity), 0f, 5.01f);
        }
        Run("*125");
        Assert.Empty(Tagged("zidan"));

        WeaponHolder.instance.HatNum = 1;
        SunManager.Instance.SunNum = 100;
        Run("Alpha9");
        Run("J *30");
        Assert.Empty(Tagged("zidan"));
        Run("J");
        // The jiqiang form fires nothing over 30 held steps, then two zidan on the next J.
        Assert.Equal(2, Tagged("zidan").Length);
        Assert.NotEqual(0f, Find("jiqiang").transform.localEulerAngles.z);

        WeaponHolder.instance.HatNum = 0;
        Run("Alpha1");
        Run("Alpha9");
        Run("J *40");
        Animator wdAni = Find("wdss").GetComponent<Gun>().WdAni;
        Assert.True(wdAni.GetBool("attack"));
        Assert.Single(Tagged("wandou"));
        Run("*20");
        Assert.False(wdAni.GetBool("attack"));

        Run("Alpha8");
        Run("J *40");
        GameObject barrel = Find("youtong(Clone)");
        // The youtong from slot 7 lies still with Dam 0.
        Assert.Equal((0, Vector3.zero), (barrel.GetComponent<Zidan>().Dam, barrel.GetComponent<Rigidbody>().velocity));
        Assert.Equal(0, Engine.Exceptions);
    }
}
