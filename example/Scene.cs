// The host's part: builds the objects that the game's scenes would hold and wires the scripts'
// inspector fields to them, as Unity does when it loads a scene.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every reference is set before Build's one frame, so Awake and Start find their fields filled.
/// </summary>
public static class Scene
{
	/// <summary>Builds every object, then runs the scene's first frame (Awake and Start).</summary>
	public static void Build()
	{
		// Called at startup and after a scene change empties the scene; any other call would
		// duplicate objects, and Find would keep returning the older ones.
		BuildWeapon();
		BuildEffects();
		BuildGameOver();
		BuildGirl();
		Engine.Frame();
	}

	static GameObject Make(string name, GameObject parent, float x, float y, float z, params Type[] components)
	{
		var go = new GameObject(name, components);
		// Parenting keeps the world pose, so local scale becomes one over the parent's world
		// scale; the local position set next makes x, y, z relative to the parent.
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>Sets a script's field by its name, as the inspector does.</summary>
	static void Wire(object script, string field, object value)
	{
		// GetField with only a name finds public fields; an unknown name gives null, and SetValue
		// then throws.
		script.GetType().GetField(field).SetValue(script, value);
	}

	static Mesh Quad()
	{
		// Unit square at z = 0; each uv is its vertex plus 0.5, so (-0.5, -0.5) maps to (0, 0).
		return new Mesh { vertices = new[] { new Vector3(-0.5f, -0.5f, 0), new Vector3(0.5f, 0.5f, 0), new Vector3(0.5f, -0.5f, 0), new Vector3(-0.5f, 0.5f, 0) },
			uv = new[] { new Vector2(0, 0), new Vector2(1, 1), new Vector2(1, 0), new Vector2(0, 1) } };
	}

	static void BuildWeapon()
	{
		GameObject players = Make("Players", null, 0, 0, 0);
		Make("Player1", players, 0, 1, -1, typeof(AudioListener)).GetComponent<AudioListener>().enabled = false;
		Make("Player2", players, 1, 1, -2, typeof(AudioListener));

		GameObject manager = Make("ProjectileManager", null, 0, -10, 0, typeof(ProjectileList));
		manager.GetComponent<ProjectileList>().players = players;
		// Projectiles sit at local (i, 0, 0) under the manager, so world (i, -10, 0): Projectile3
		// at (3, -10, 0).
		for (int i = 1; i <= 10; i++)
		{
			GameObject projectile = Make("Projectile" + i, manager, i, 0, 0, typeof(MeshFilter), typeof(Renderer), typeof(Rigidbody), typeof(ProjectileDecals));
			projectile.GetComponent<MeshFilter>().mesh = Quad();
			// Hidden and kinematic, projectiles stay put under Physics.Step until something
			// changes these settings.
			projectile.GetComponent<Renderer>().enabled = false;
			projectile.GetComponent<Rigidbody>().isKinematic = true;
			var decals = projectile.GetComponent<ProjectileDecals>();
			decals.projectileManager = manager;
			decals.woodMaterials = 3;
			decals.bulletHolesMaterial = new Material { name = "BulletHoles" };
			GameObject particles = Make("Particles", projectile, 0, 0, 0, typeof(ProjectileParticles));
			GameObject wood = Make("Wood", particles, 0, 0, 0, typeof(AutoDeactivate));
			wood.GetComponent<AutoDeactivate>().deactivateTime = 0.5f;
			// Wood starts inactive, so Engine runs none of its scripts; 0.5 s is 30 frames.
			wood.SetActive(false);
			particles.GetComponent<ProjectileParticles>().wood = wood;
			Make("Trail", projectile, 0, 0, 0, typeof(TrailRenderer)).GetComponent<TrailRenderer>().enabled = false;
		}

		GameObject firearm = Make("Firearm", null, 0, 1, 0, typeof(Firearm), typeof(AudioSource));
		firearm.GetComponent<AudioSource>().clip = new AudioClip { name = "shot" };
		var gun = firearm.GetComponent<Firearm>();
		gun.projectileManager = manager;
		// StartPoint, MuzzleFlash and Emitter sit one unit ahead of the firearm, at world (0, 1,
		// 1).
		gun.projectileStartPoint = Make("StartPoint", firearm, 0, 0, 1).transform;
		gun.muzzleFlash = Make("MuzzleFlash", firearm, 0, 0, 1, typeof(Renderer)).GetComponent<Renderer>();
		Make("Emitter", firearm, 0, 0, 1, typeof(ParticleEmitter));

		GameObject wall = Make("Wall", null, 0, 1, 15, typeof(BoxCollider));
		wall.transform.localScale = new Vector3(20, 20, 0.5f);
		wall.tag = "Bullet";
		// The crate spans z 14 to 14.5, just before the wall's 14.75; a ray along +z from (0, 1,
		// 1) meets it first, at distance 13.
		GameObject crate = Make("Crate", null, 0, 1, 14.25f, typeof(BoxCollider), typeof(Rigidbody));
		crate.transform.localScale = new Vector3(1, 1, 0.5f);
		crate.tag = "Bullet";
	}

	static void BuildEffects()
	{
		// Quad gives each UV script a mesh with four uv entries.
		Make("MeshUVs", null, -5, 0, 5, typeof(MeshFilter), typeof(ChangeMeshUVs)).GetComponent<MeshFilter>().mesh = Quad();
		Make("MeshUVsReader", null, -5, 0, 6, typeof(MeshFilter), typeof(GetMeshUVsCoordinates)).GetComponent<MeshFilter>().mesh = Quad();
		Make("ScrollTexture", null, -5, 0, 7, typeof(Renderer), typeof(FTME02_AnimationScrollTexture));
		Make("SpriteSheet", null, -5, 0, 8, typeof(Renderer), typeof(FTME02_AnimationSpriteSheet));
		Make("LightVisible", null, -5, 3, 5, typeof(Light), typeof(FTME02_LightVisible));
		Make("RandomLight", null, -5, 3, 6, typeof(Light), typeof(FTME02_RandomLight));
	}

	static void BuildGameOver()
	{
		GameObject canvas = Make("GameOver", null, 0, 0, 0, typeof(RectTransform), typeof(Canvas), typeof(GameOverController));
		var controller = canvas.GetComponent<GameOverController>();
		Wire(controller, "maskSpider", Make("MaskSpider", canvas, 0, 0, 0, typeof(RectTransform), typeof(Image)).GetComponent<Image>());
		Wire(controller, "gameOverText", Make("GameOverText", canvas, 0, 200, 0, typeof(RectTransform), typeof(Text)).GetComponent<Text>());
		Wire(controller, "waitImage", Make("WaitImage", canvas, 0, 0, 0, typeof(RectTransform), typeof(Image)).GetComponent<Image>());
		string[] buttons = { "retry", "continue", "app", "rate", "tweet", "life", "scene1", "scene2", "scene3", "scene4", "scene5" };
		for (int i = 0; i < buttons.Length; i++)
		{
			// "retry" becomes object RetryButton and field retryButton; buttons run along y = -200
			// from x -300 (retry) to 300 (scene5, i = 10).
			string name = char.ToUpper(buttons[i][0]) + buttons[i].Substring(1) + "Button";
			GameObject button = Make(name, canvas, -300 + i * 60, -200, 0, typeof(RectTransform), typeof(Button), typeof(Image), typeof(Animator));
			Wire(controller, buttons[i] + "Button", button.GetComponent<Button>());
		}
		GameObject panel = Make("LifeButtonImage", canvas, 0, 0, 0, typeof(RectTransform), typeof(Image), typeof(Animator));
		// Seven columns 90 apart: icon1 at (-270, 100), icon8 at (-270, 10), icon28 (i = 27) at
		// (270, -170); 28 is also the length AppDefine.Init gives getAlbums.
		for (int i = 0; i < 28; i++) Make("icon" + (i + 1), panel, -270 + i % 7 * 90, 100 - i / 7 * 90, 0, typeof(RectTransform), typeof(Image));
		Wire(controller, "lifeButtonImage", panel.GetComponent<Image>());
		// AchieveMove on GetIconImage idles until its duration is set above zero.
		Wire(controller, "getIconImage", Make("GetIconImage", canvas, 0, 50, 0, typeof(RectTransform), typeof(Image), typeof(AchieveMove)).GetComponent<Image>());

		// AudioManager.Instance finds this through FindObjectOfType, and PlaySE uses the
		// AudioSource beside it.
		Make("AudioManager", null, 0, 0, 0, typeof(AudioSource), typeof(AudioManager));
	}

	/// <summary>A ragdoll bone: its Rigidbody follows the animation (kinematic) until the ragdoll is on.</summary>
	static GameObject Bone(string name, GameObject parent, float x, float y, float z)
	{
		GameObject bone = Make(name, parent, x, y, z, typeof(Rigidbody));
		bone.GetComponent<Rigidbody>().isKinematic = true;
		return bone;
	}

	static void BuildGirl()
	{
		GameObject girl = Make("Girl", null, 10, 0, 0, typeof(Animator), typeof(GirlController));
		var controller = girl.GetComponent<GirlController>();
		GameObject bip = Make("Bip01", girl, 0, 1, 0);
		GameObject pelvis = Bone("Bip01_Pelvis", bip, 0, 0.1f, 0);
		// Bip01_Spine uses Make, so unlike the other wired bones it has no Rigidbody.
		GameObject spine = Make("Bip01_Spine", pelvis, 0, 0.2f, 0);
		GameObject spine1 = Bone("Bip01_Spine1", spine, 0, 0.2f, 0);
		Wire(controller, "Bip", bip);
		Wire(controller, "Pelvis", pelvis);
		Wire(controller, "Spine", spine);
		Wire(controller, "Spine1", spine1);
		// World heights on x = 10: Bip01 1, pelvis 1.1, spine 1.3, spine1 1.5, head 1.8.
		Wire(controller, "Head", Bone("Bip01_Head", spine1, 0, 0.3f, 0));
		foreach (string side in new[] { "L", "R" })
		{
			// x mirrors the offsets: LUpperArm at (9.8, 1.7, 0), its forearm at (9.55, 1.7, 0);
			// RUpperArm at (10.2, 1.7, 0).
			float x = side == "L" ? -1 : 1;
			GameObject upperArm = Bone("Bip01_" + side + "UpperArm", spine1, 0.2f * x, 0.2f, 0);
			GameObject thigh = Bone("Bip01_" + side + "Thigh", pelvis, 0.1f * x, -0.1f, 0);
			Wire(controller, side + "UpperArm", upperArm);
			Wire(controller, side + "Forearm", Bone("Bip01_" + side + "Forearm", upperArm, 0.25f * x, 0, 0));
			Wire(controller, side + "Thigh", thigh);
			Wire(controller, side + "Calf", Bone("Bip01_" + side + "Calf", thigh, 0, -0.4f, 0));
		}

		GameObject skeleton = Make("SkeletonGirl", null, 20, 0, 0);
		// A bare Bip01, Bip01_Pelvis, Bip01_Spine chain at x = 20, y 0.5, 1 and 1.5; the names
		// repeat the girl's, and Find returns the girl's since she was made first.
		Make("Bip01_Spine", Make("Bip01_Pelvis", Make("Bip01", skeleton, 0, 0.5f, 0), 0, 0.5f, 0), 0, 0.5f, 0);
	}
}
