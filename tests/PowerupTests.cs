/*
 * Buys and uses items on the level's ship and checks their effect and how they end. Item makes a
 * timed item named after its type; Area makes an area effect prefab that skips the ship.
 */
using UnityEngine;
using Xunit;

public class PowerupTests : LevelTest
{
	static T Item<T>(float duration) where T : Item
	{
		T item = Make<T>(typeof(T).Name);
		item.duration = duration;
		return item;
	}

	static T Area<T>(float radius) where T : AreaEffect
	{
		T area = Make<T>(typeof(T).Name);
		// Scale is twice the radius, so Area(4) gives a scale of 8.
		area.transform.localScale = Vector3.one * radius * 2;
		area.gameObject.AddComponent<MeshRenderer>();
		area.excludeTypes = new Actor[] { ship };
		Host.MakePrefab(area.gameObject);
		return area;
	}

	[Fact]
	public void PowerupButtonBuysAnItemWithCoinsOrOpensTheShop()
	{
		PowerupButton button = null;
		PowerupWindow window = null;
		Window lower = null;
		GunItem gun = null;
		Bullet oldBullet = null;
		Scene(() => {
			BuildLevel();
			oldBullet = ship.bullet;
			gun = Item<GunItem>(1);
			gun.cost = 6;
			gun.newBullet = BulletPrefab(50);
			lower = Window("lower");
			window = Make<PowerupWindow>("powerups");
			Make<MeshRenderer>("powerups text").transform.parent = window.transform;
			window.toggleLowerWindow = lower;
			button = Make<PowerupButton>("buy gun", new Vector3(3, -3, 0));
			button.gameObject.AddComponent<BoxCollider>();
			button.item = gun;
			button.powerupWindow = window;
			button.shopWindow = Window("shop");
		});
		int used = 0, expired = 0;
		global::Item.ItemUsed += (i, a) => used++;
		global::Item.ItemExpired += (i, a) => expired++;
		Player.LocalPlayer.Create("Pilot", 1);
		Player.LocalPlayer.AddCurrency(0, 10);
		Steps(1);
		// 10 coins minus the cost of 6 leaves 4; the gun bullet replaces the old one, the powerup
		// window closes, the lower one opens and ItemUsed fires once.
		Tap(button);
		Assert.Equal(4, Player.LocalPlayer.CurrencyAmount(0));
		Assert.Same(gun.newBullet, ship.bullet);
		Assert.False(IsOpen(window));
		Assert.True(IsOpen(lower));
		Assert.Equal(1, used);

		// While the item is active another tap charges nothing; after its 1-second duration the
		// old bullet is back and ItemExpired fires once.
		Tap(button);
		Assert.Equal(4, Player.LocalPlayer.CurrencyAmount(0));
		Run(1);
		Assert.Same(oldBullet, ship.bullet);
		Assert.Equal(1, expired);
		// EndEffect must restore the bullet the ship had at BeginEffect, here the gun's own, not
		// the one from the first use.
		ship.bullet = gun.newBullet;
		gun.BeginEffect(ship);
		gun.EndEffect();
		Assert.Same(gun.newBullet, ship.bullet);

		// 4 coins no longer cover 6, so the tap opens the shop and pauses without charging.
		Tap(button);
		Assert.True(IsOpen(button.shopWindow));
		Assert.False(App.IsRunning());
		Assert.Equal(4, Player.LocalPlayer.CurrencyAmount(0));
	}

	[Fact]
	public void ItemsTakeEffectOnTheirUserAndEndWithTheirDuration()
	{
		ShieldItem shield = null;
		HealItem heal = null;
		HealFullyItem healFully = null;
		RechargeItem recharge = null;
		AntigravItem antigrav = null;
		Scene(() => {
			BuildLevel();
			shield = Item<ShieldItem>(0.5f);
			shield.shieldPrefab = Prefab<Shield>("shield");
			heal = Item<HealItem>(0.1f);
			heal.restore = 3;
			healFully = Item<HealFullyItem>(0.1f);
			healFully.useEffectPrefab = Prefab<Effect>("glow");
			recharge = Item<RechargeItem>(0.1f);
			antigrav = Item<AntigravItem>(0.1f);
		});
		Steps(1);
		// Gravity is turned on first so the antigrav item has something to turn off.
		ship.rigidbody.useGravity = true;
		shield.Use(ship);
		Shield made = (Shield)Object.FindObjectOfType(typeof(Shield));
		Assert.Same(ship, made.user);
		Assert.Same(ship.transform, made.transform.parent);
		// The shield lasts 0.5 seconds, so after 0.6 it is gone.
		Run(0.6f);
		Assert.False(made);

		// Each heal starts from 10 health after 90 damage; all three items must restore it fully,
		// HealItem even with restore set to 3.
		ship.ReduceHealthBy(90);
		heal.Use(ship);
		Assert.True(ship.IsFullyHealed());
		ship.ReduceHealthBy(90);
		healFully.Use(ship);
		Assert.True(ship.IsFullyHealed());
		Assert.Same(ship.transform, ((Effect)Object.FindObjectOfType(typeof(Effect))).transform.parent);
		ship.ReduceHealthBy(90);
		recharge.Use(ship);
		Assert.True(ship.IsFullyHealed());
		antigrav.Use(ship);
		Assert.False(ship.rigidbody.useGravity);
	}

	[Fact]
	public void AreaEffectsReachTheActorsInTheirRadiusButTheExcluded()
	{
		StunItem stun = null;
		NukeItem nuke = null;
		AreaHealer healer = null;
		AreaPoisoner poisoner = null;
		Actor near = null, far = null;
		Scene(() => {
			BuildLevel();
			// near at x 2 lies inside the radius of 4 and far at x 9 outside; the ship is excluded
			// by Area.
			near = Body<Box>("near", new Vector3(2, 0, 0), 100);
			far = Body<Box>("far", new Vector3(9, 0, 0), 100);
			stun = Item<StunItem>(1);
			stun.useEffectPrefab = Area<AreaStunner>(4).gameObject.AddComponent<Effect>();
			stun.useEffectPrefab.GetComponent<AreaStunner>().stunTime = 1;
			nuke = Item<NukeItem>(1);
			nuke.useEffectPrefab = Area<AreaDamager>(4).gameObject.AddComponent<Effect>();
			nuke.useEffectPrefab.GetComponent<AreaDamager>().damage = 30;
			healer = Area<AreaHealer>(4);
			healer.heal = 10;
			poisoner = Area<AreaPoisoner>(4);
			poisoner.poisonDamage = 60;
		});
		Steps(1);
		stun.Use(ship);
		nuke.Use(ship);
		Steps(2);
		Assert.True(near.IsStunned());
		Assert.False(far.IsStunned());
		Assert.False(ship.IsStunned());
		// Damage 30 takes near from 100 to 70, and the AreaDamager is removed after two steps.
		Assert.Equal(70, Field<float>(near, "health"), 3);
		Assert.Equal(100, Field<float>(ship, "health"), 3);
		Assert.Null(Object.FindObjectOfType(typeof(AreaDamager)));

		Object.Instantiate(healer, Vector3.zero, Quaternion.identity);
		Steps(1);
		// The healer adds 10, giving 80; the poisoner then takes about 30 in half a second,
		// leaving 45 to 55, until Cure ends the poison.
		Assert.Equal(80, Field<float>(near, "health"), 3);
		Object.Instantiate(poisoner, Vector3.zero, Quaternion.identity);
		Steps(1);
		Assert.True(near.IsPoisoned());
		Run(0.5f);
		Assert.InRange(Field<float>(near, "health"), 45, 55);
		near.Cure();
		Assert.False(near.IsPoisoned());
	}
}
