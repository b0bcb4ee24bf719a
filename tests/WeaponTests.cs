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
        P("Alpha3");
        Assert.Equal(new[] { 2 }, ActiveSlots());
        P("ScrollDown");
        P("ScrollDown");
        P("ScrollDown");
        Assert.Equal(new[] { 10 }, ActiveSlots());
        P("ScrollUp");
        Assert.Equal(new[] { 0 }, ActiveSlots());
        P("Alpha8");
        P("ScrollUp");
        Assert.Equal(9, holder.selectWeapon);

        SunManager.Instance.SunNum = 150;
        P("Alpha9");
        Assert.Equal(new[] { 8 }, ActiveSlots());
        Assert.Equal("50", UIManager.Instance.SunNumText.text);
        Assert.True(holder.WdTrue && holder.wdss.activeSelf && !holder.jqss.activeSelf);
        holder.HatNum = 1;
        P("Alpha1");
        P("Alpha9");
        Assert.Equal(50, SunManager.Instance.SunNum);
        Assert.True(holder.jqss.activeSelf && !holder.wdss.activeSelf);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void GunsFireTheirBullets()
    {
        Load(0);
        P("*30");
        P("J");
        GameObject[] bullets = Tagged("zidan");
        Assert.Equal(3, bullets.Length);
        foreach (GameObject bullet in bullets)
        {
            var zidan = bullet.GetComponent<Zidan>();
            var body = bullet.GetComponent<Rigidbody>();
            Assert.Equal((2, 10, 2f, 1f), (zidan.Dam, zidan.dragRatio, zidan.desTime, body.mass));
            Assert.InRange(body.velocity.magnitude, 10f, 20f);
            Assert.InRange(Vector3.Angle(Vector3.forward, body.velocity), 0f, 5.01f);
        }
        P("*125");
        Assert.Empty(Tagged("zidan"));

        WeaponHolder.instance.HatNum = 1;
        SunManager.Instance.SunNum = 100;
        P("Alpha9");
        P("J *30");
        Assert.Empty(Tagged("zidan"));
        P("J");
        Assert.Equal(2, Tagged("zidan").Length);
        Assert.NotEqual(0f, F("jiqiang").transform.localEulerAngles.z);

        WeaponHolder.instance.HatNum = 0;
        P("Alpha1");
        P("Alpha9");
        P("J *40");
        Animator wdAni = F("wdss").GetComponent<Gun>().WdAni;
        Assert.True(wdAni.GetBool("attack"));
        Assert.Single(Tagged("wandou"));
        P("*20");
        Assert.False(wdAni.GetBool("attack"));

        P("Alpha8");
        P("J *40");
        GameObject barrel = F("youtong(Clone)");
        Assert.Equal((0, Vector3.zero), (barrel.GetComponent<Zidan>().Dam, barrel.GetComponent<Rigidbody>().velocity));
        Assert.Equal(0, Engine.Exceptions);
    }
}
