/*
 * Tests the weapon example: pooled shots fired at a fire rate, reloading, decals left on tagged
 * surfaces, shots that run out of range, and the small texture, mesh and light scripts.
 * Projectiles maps the manager's whole pool, fired or idle, to ProjectileDecals components, so a
 * test can see where each shot ended up. Many tests step one frame at a time with Frame or
 * FrameUntil and check state after each step. Their numeric bounds allow for frame timing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests : World
{
	static ProjectileDecals[] Projectiles() { return Get<ProjectileList>("ProjectileManager").allProjectiles.Select(p => p.GetComponent<ProjectileDecals>()).ToArray(); }

	[Fact]
	public void FiringLaunchesPooledShotsFromTheStartPointAtFireRate()
	{
		var gun = Get<Firearm>("Firearm");
		var sound = Get<AudioSource>("Firearm");
		// The flash and the looping sound must agree on every frame; only flash frames count as
		// shots, and each one must be unparented, within 2 units of the start point on x and y,
		// and moving at 50 along z.
		int shotFrames = 0;
		Run("Firearm FireStart");
		for (int i = 0; i < 30; i++)
		{
			Frame();
			Assert.Equal(gun.muzzleFlash.enabled, sound.loop);
			if (!gun.muzzleFlash.enabled) continue;
			shotFrames++;
			ProjectileDecals shot = gun.currentProjectileDecals;
			Vector3 offset = shot.transform.position - gun.projectileStartPoint.position;
			Assert.True(shot.beingFired);
			Assert.Null(shot.transform.parent);
			Assert.InRange(offset.x, -2, 2);
			Assert.InRange(offset.y, -2, 2);
			Assert.Equal(50, shot.GetComponent<Rigidbody>().velocity.z, 3);
		}
		Run("Firearm FireEnd", "wait 0.1");
		// The bounds allow for frame timing: 39 to 44 bullets left and 5 to 11 flash frames; 0.1
		// seconds after FireEnd the sound still plays while the flash is off.
		Assert.InRange(gun.bulletsLeft, 39, 44);
		Assert.InRange(shotFrames, 5, 11);
		Assert.True(sound.isPlaying);
		Assert.False(gun.muzzleFlash.enabled);
	}

	[Fact]
	public void AnEmptyClipReloadsWhileClipsLastAndStaysEmptyAfter()
	{
		var gun = Get<Firearm>("Firearm");
		// With one bullet and one clip left, emptying the clip refills it to bulletsPerClip and
		// uses up the clip; the next empty clip stays at 0 because no clips remain.
		gun.bulletsLeft = 1;
		gun.clips = 1;
		Run("Firearm FireStart");
		FrameUntil(() => gun.bulletsLeft == 0);
		Run("Firearm FireEnd", "wait 0.2");
		Assert.Equal(gun.bulletsPerClip, gun.bulletsLeft);
		Assert.Equal(0, gun.clips);

		gun.bulletsLeft = 1;
		Run("Firearm FireStart", "wait 0.5");
		Assert.Equal(0, gun.bulletsLeft);
	}

	[Fact]
	public void AHitBecomesADecalOnTheTaggedSurfaceAndPushesItsBody()
	{
		Transform crate = GameObject.Find("Crate").transform;
		// A depth of 0.5 puts the crate's near face 0.25 in front of its centre, which the decal's
		// z check below uses.
		crate.localScale = new Vector3(6, 6, 0.5f);
		Run("Firearm FireStart");
		ProjectileDecals decal = null;
		// The assignment inside the lambda keeps the first pooled decal that became a child of the
		// crate.
		FrameUntil(() => (decal = Projectiles().FirstOrDefault(d => d.transform.parent == crate)) != null);
		Run("Firearm FireEnd");
		Assert.NotNull(decal);

		// The decal sits offsetFromSurface in front of the near face and faces along -z; its first
		// UV x is one of three columns picked by randomMaterial4, so index 1 gives 0.24.
		Assert.Equal(crate.position.z - 0.25f - decal.offsetFromSurface, decal.transform.position.z, 4);
		Assert.Equal(-1, decal.transform.forward.z, 4);
		Assert.Equal(new[] { 0f, 0.24f, 0.48f }[decal.randomMaterial4], decal.mesh.uv[0].x);
		Assert.Same(decal.bulletHolesMaterial, decal.GetComponent<Renderer>().material);
		Assert.True(decal.GetComponent<Renderer>().enabled);
		Assert.True(decal.GetComponent<Rigidbody>().isKinematic);
		Assert.True(decal.particleScript.wood.activeSelf);
		// The hit also pushes the crate along +z, the direction the shots travel.
		Assert.True(crate.GetComponent<Rigidbody>().velocity.z > 0);
	}

	[Fact]
	public void AShotPassesAnUntaggedSurfaceAndStopsAtItsRange()
	{
		// With the wall untagged and the crate hidden there is nothing to stick to, so each shot
		// with range 30 stops 30 to 31 units from where it was fired, unparented and hidden.
		GameObject.Find("Wall").tag = "Untagged";
		GameObject.Find("Crate").SetActive(false);
		var gun = Get<Firearm>("Firearm");
		gun.range = 30;
		Run("Firearm FireStart");
		FrameUntil(() => gun.bulletsLeft < gun.bulletsPerClip);
		Run("Firearm FireEnd", "wait 1");

		var shots = Projectiles().Where(d => d.projectileRange == 30).ToArray();
		Assert.NotEmpty(shots);
		foreach (ProjectileDecals shot in shots)
		{
			Assert.Null(shot.transform.parent);
			Assert.InRange(Vector3.Distance(shot.firingPosition, shot.transform.position), 30, 31);
			Assert.False(shot.beingFired);
			Assert.False(shot.GetComponent<Renderer>().enabled);
			Assert.False(shot.trailRenderer.enabled);
		}
	}

	[Fact]
	public void DecalsResetWhenAPlayerIsFarAndThePoolHandsThemOutAgain()
	{
		var list = Get<ProjectileList>("ProjectileManager");
		// Player2 is the current player at the start; after Player1 moves to z -30, one frame
		// hides and stops every placed decal, and the pool then reports 10 projectiles available.
		Assert.Equal("Player2", list.currentPlayer.name);
		Run("Firearm FireStart", "wait 0.3", "Firearm FireEnd", "wait 0.5");
		var placed = Projectiles().Where(d => d.GetComponent<Renderer>().enabled).ToArray();
		Assert.NotEmpty(placed);

		Run("move Player1 0 1 -30");
		Frame();
		foreach (ProjectileDecals decal in placed)
		{
			Assert.False(decal.GetComponent<Renderer>().enabled);
			Assert.True(decal.GetComponent<Rigidbody>().isKinematic);
			Assert.False(decal.trailRenderer.enabled);
		}
		list.FindAvProjectiles();
		Assert.Equal(10, list.availableProjectiles.Count);
	}

	[Fact]
	public void AnImpactEffectSwitchesItselfOffAndGoesAgainWhenReenabled()
	{
		// The Wood effect switches itself off between 0.4 and 0.6 seconds after it is enabled, and
		// does so again once it is enabled a second time.
		GameObject wood = GameObject.Find("Projectile1").transform.Find("Particles").Find("Wood").gameObject;
		for (int i = 0; i < 2; i++)
		{
			wood.SetActive(true);
			Run("wait 0.4");
			Assert.True(wood.activeSelf);
			Run("wait 0.2");
			Assert.False(wood.activeSelf);
		}
	}

	[Fact]
	public void MeshUVsKeepTheirCellAndAreRead()
	{
		Mesh mesh = Get<MeshFilter>("MeshUVs").mesh;
		// UVs set to zero are rewritten within one frame to a single cell with corners from (0.5,
		// 0) to (1, 0.5); the reader's uvs equal its own mesh's UVs.
		mesh.uv = new Vector2[4];
		Frame();
		Assert.Equal(new[] { new Vector2(0.5f, 0.5f), new Vector2(1, 0), new Vector2(0.5f, 0), new Vector2(1, 0.5f) }, mesh.uv);
		Assert.Equal(Get<MeshFilter>("MeshUVsReader").mesh.uv, Get<GetMeshUVsCoordinates>("MeshUVsReader").uvs);
	}

	[Fact]
	public void TexturesScrollAndStepThroughTheSpriteSheet()
	{
		Run("wait 0.55");
		// The scroll offset moves down by 0.25 per second of Time.time.
		Assert.Equal(new Vector2(0, Time.time * -0.25f), Get<Renderer>("ScrollTexture").material.mainTextureOffset);
		Material sheet = Get<Renderer>("SpriteSheet").material;
		// At 24 cells per second over 8 cells of a 4 by 2 sheet, Time.time 0.55 gives 13 % 8 = 5,
		// so the offset is (5 % 4 * 0.25, 0.5 - 1 * 0.5) = (0.25, 0).
		int index = (int)(Time.time * 24) % 8;
		Assert.Equal(new Vector2(index % 4 * 0.25f, 0.5f - index / 4 * 0.5f), sheet.GetTextureOffset("_MainTex"));
		Assert.Equal(new Vector2(0.25f, 0.5f), sheet.GetTextureScale("_MainTex"));
	}

	[Fact]
	public void UpArrowTogglesTheLight()
	{
		var light = Get<Light>("LightVisible");
		// Each UpArrow press switches the light between 0 and 0.4 intensity.
		Run("key UpArrow");
		Assert.Equal(0, light.intensity);
		Run("key UpArrow", "wait 0.1");
		Assert.Equal(0.4f, light.intensity);
	}

	[Fact]
	public void TheRandomLightFlickersEveryFlickerSpeedBetweenItsBounds()
	{
		var light = Get<Light>("RandomLight");
		// Over 180 frames, three seconds at the sixty frames that FrameUntil treats as one second,
		// the intensity stays between 2 and 5 and changes every 0.7 seconds, giving 4 or 5
		// changes.
		float last = light.intensity, changedAt = Time.time;
		int changes = 0;
		for (int i = 0; i < 180; i++)
		{
			Frame();
			Assert.InRange(light.intensity, 2, 5);
			if (light.intensity == last) continue;
			if (changes++ > 0) Assert.InRange(Time.time - changedAt, 0.69f, 0.71f);
			changedAt = Time.time;
			last = light.intensity;
		}
		Assert.InRange(changes, 4, 5);
	}
}
