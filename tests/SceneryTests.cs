/*
 * Exercises standalone scene behaviours on a freshly reset engine. These are AnimCube's drop-in
 * and lift-out animations and its height set by player distance, and the intro video's fades and
 * scene change. The rest are the camera's lens shift from mouse input, the boss's screen shake,
 * rotating models, and particle and cursor effects. Cubo and Video build their objects from
 * registered prefabs and run one step, so start-up code has run before each test drives them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneryTests
{
	static AnimCube Cubo()
	{
		Engine.Reset();
		Scenes.Register("1");
		// After one step, the cube placed at height 2 with speed 10 sits 10 above, at 12, hidden.
		AnimCube c = ((GameObject)Object.Instantiate(Scenes.cube, new Vector3(0, 2, 0), Quaternion.identity)).GetComponent<AnimCube>();
		c.speed = 10;
		Engine.Step();
		return c;
	}

	[Fact]
	public void Cubo_AparecePorRetardoYVelocidadYDesaparece()
	{
		AnimCube c = Cubo();
		MeshRenderer r = c.GetComponent<MeshRenderer>();
		Vector3 jugador = new Vector3(0, 2, 7.5f);
		Assert.True(c.transform.position == new Vector3(0, 12, 0) && !r.enabled);
		c.show(jugador);
		// The component is enabled after show and hide so its update runs.
		c.enabled = true;
		Scenes.Run(20);
		// Shown with the player 7.5 away, the cube is still at 12 after 20 frames. It is visible
		// and falling after 50 frames and down at 2 by 80, with a scale above 1 that settles to
		// one 10 frames later.
		Assert.Equal(12f, c.transform.position.y, 3);
		Scenes.Run(30);
		Assert.InRange(c.transform.position.y, 7f, 7.4f);
		Assert.True(r.enabled);
		Scenes.Run(30);
		Assert.True(c.transform.position == new Vector3(0, 2, 0) && r.enabled);
		Assert.InRange(c.transform.localScale.x, 1.05f, 1.19f);
		Scenes.Run(10);
		Assert.True(c.transform.localScale == Vector3.one);
		c.hide(jugador);
		c.enabled = true;
		Scenes.Run(80);
		// hide sends the cube back to 12, hidden, within 80 frames.
		Assert.True(c.transform.position == new Vector3(0, 12, 0) && !r.enabled);
	}

	[Fact]
	public void Cubo_SigueAlJugadorTiemblaYSeApagaParaSiempre()
	{
		AnimCube c = Cubo();
		c.moveAccordinglyPlayer(new Vector3(0, 2, 10.5f));
		// At a distance of 10.5 the cube is placed at height 5 and shown. At 20 and at 3 it sits
		// at its resting 2.
		Assert.Equal(5f, c.transform.position.y, 3);
		Assert.True(c.GetComponent<MeshRenderer>().enabled);
		c.moveAccordinglyPlayer(new Vector3(0, 2, 20));
		Assert.Equal(2f, c.transform.position.y, 3);
		c.moveAccordinglyPlayer(new Vector3(0, 2, 3));
		Assert.Equal(2f, c.transform.position.y, 3);
		c.shakefactor = 0.5f;
		c.speed = 20;
		c.hideForever(c.transform.position);
		c.enabled = true;
		Scenes.Run(40);
		// With shake 0.5 and speed 20, hideForever lifts the cube to 12 within 40 frames using a
		// single iTween. It jitters x within ±0.5 from frame to frame and deactivates 15 frames
		// later.
		Assert.Single(c.GetComponents<iTween>());
		Assert.Equal(12f, c.transform.position.y, 3);
		float x = c.transform.position.x;
		Assert.InRange(x, -0.5f, 0.5f);
		Engine.Step();
		Assert.NotEqual(x, c.transform.position.x);
		Assert.True(c.gameObject.activeSelf);
		Scenes.Run(15);
		Assert.False(c.gameObject.activeSelf);
	}

	static VideoScript Video(float segundos)
	{
		Engine.Reset();
		// Builds the intro screen with a fade prefab and an empty levelp scene, for the given
		// movie length.
		Engine.AddScene("levelp", () => { });
		GameObject fundido = Engine.Prefab(new GameObject("fade"));
		fundido.AddComponent<Image>();
		fundido.AddComponent<FadeImageUI>();
		VideoScript v = Scenes.Pantalla(segundos, fundido);
		Engine.Step();
		return v;
	}

	static Color Fundido() { return Object.FindObjectOfType<FadeImageUI>().GetComponent<Image>().color; }

	[Fact]
	public void Video_FundeDeNegroYAlAcabarFundeABlancoYCargaLevelp()
	{
		VideoScript v = Video(3);
		Assert.True(((MovieTexture)v.GetComponent<Renderer>().material.mainTexture).isPlaying && v.GetComponent<AudioSource>().isPlaying);
		// The screen starts black and opaque and is half faded after 50 frames. The fade object is
		// gone by frame 105, and by 155 a white fade is nearly transparent. levelp loads between
		// frames 250 and 255.
		Assert.True(Fundido().r == 0 && Fundido().a == 1);
		Scenes.Run(50);
		Assert.Equal(0.5f, Fundido().a, 2);
		Scenes.Run(55);
		Assert.Null(Object.FindObjectOfType<FadeImageUI>());
		Scenes.Run(50);
		Assert.True(Fundido().r == 1 && Fundido().a < 0.1f);
		Scenes.Run(95);
		Assert.Equal("", Application.loadedLevelName);
		Scenes.Run(5);
		Assert.Equal("levelp", Application.loadedLevelName);
	}

	[Fact]
	public void Video_EndMovieManuallyLlevaALevelp()
	{
		VideoScript v = Video(100);
		Scenes.Run(10);
		// Ending the 100-second movie by call goes to the white fade, which is nearly opaque 100
		// frames later. levelp loads 5 frames after that.
		v.EndMovieManually();
		Scenes.Run(100);
		Assert.True(Fundido().r == 1 && Fundido().a > 0.9f);
		Assert.Equal("", Application.loadedLevelName);
		Scenes.Run(5);
		Assert.Equal("levelp", Application.loadedLevelName);
	}

	[Fact]
	public void Camara_LensShiftDelRatonEntreLimitesYRayo()
	{
		Engine.Reset();
		GameObject go = new GameObject("camara");
		go.AddComponent<Camera>();
		ClassicFPSCameraController fps = go.AddComponent<ClassicFPSCameraController>();
		go.AddComponent<CPEScreenPointToRayDemonstration>();
		CameraPerspectiveEditor cpe = go.GetComponent<CameraPerspectiveEditor>();
		go.transform.position = new Vector3(1, 2, 3);
		Input.mousePosition = new Vector3(300, 200, 0);
		Input.SetAxis("Mouse Y", 1);
		Engine.Step();
		// Each step moves lens shift y by 0.3 per unit of Mouse Y, clamped to ±0.8. So it goes
		// 0.3, then 0.8 instead of 0.9.
		Assert.Equal(0.3f, cpe.lensShift.y, 4);
		Ray r = cpe.ScreenPointToRay(Input.mousePosition);
		// The demo draws the cursor's ray from its origin, with the direction scaled by 999.7.
		Assert.True(Debug.LastRay.origin == r.origin && Debug.LastRay.direction == r.direction * 999.7f);
		Scenes.Run(2);
		Assert.Equal(0.8f, cpe.lensShift.y, 4);
		fps.inverted = true;
		Input.SetAxis("Mouse Y", 2);
		Engine.Step();
		// Inverted, Mouse Y 2 lowers the value by 0.6 per step: 0.8 to 0.2, then to -0.8 instead
		// of -1.0.
		Assert.Equal(0.2f, cpe.lensShift.y, 4);
		Scenes.Run(2);
		Assert.Equal(-0.8f, cpe.lensShift.y, 4);
	}

	[Fact]
	public void Jefe_ShakeScreenSacudeLaCamaraYVuelve()
	{
		Juego.Nivel1();
		Transform cam = Camera.main.transform;
		Vector3 p = cam.localPosition;
		GameObject jefe = (GameObject)Object.Instantiate(Scenes.boss, new Vector3(100, 1, 100), Quaternion.identity);
		jefe.SendMessage("ShakeScreen");
		Engine.Step();
		Assert.True(cam.localPosition != p);
		// ShakeScreen offsets the main camera by at most 0.43 on its first step and returns it
		// exactly within 25 frames.
		Assert.InRange((cam.localPosition - p).magnitude, 0, 0.43f);
		Scenes.Run(25);
		Assert.True(cam.localPosition == p);
	}

	[Fact]
	public void Rotaciones_AutoRotateYKunai()
	{
		Engine.Reset();
		GameObject go = new GameObject("modelo");
		go.AddComponent<Collider>();
		Animation anim = go.AddComponent<Animation>();
		anim.AddClip(new AnimationClip(), "idle1");
		go.AddComponent<AutoRotateObject>();
		KunaiRotation k = new GameObject("kunai").AddComponent<KunaiRotation>();
		k.zSpeed = 90;
		Scenes.Run(50);
		// After 50 frames the model has turned 60 degrees about y, and the kunai with zSpeed 90
		// has turned 90 about z.
		Assert.True(Quaternion.Angle(go.transform.rotation, Quaternion.Euler(0, 60, 0)) < 0.1f);
		Assert.True(Quaternion.Angle(k.transform.rotation, Quaternion.Euler(0, 0, 90)) < 0.1f);
		go.SendMessage("OnMouseDown");
		Scenes.Run(10);
		// A first click holds the rotation for 10 frames. After a second click and 25 frames the
		// model reads 30 degrees, with idle1 playing.
		Assert.True(Quaternion.Angle(go.transform.rotation, Quaternion.Euler(0, 60, 0)) < 0.1f);
		go.SendMessage("OnMouseDown");
		Scenes.Run(25);
		Assert.True(Quaternion.Angle(go.transform.rotation, Quaternion.Euler(0, 30, 0)) < 0.1f);
		Assert.True(anim.IsPlaying("idle1"));
	}

	[Fact]
	public void Efecto_CursorYParticulasQueArrancanUnFrameDespues()
	{
		Engine.Reset();
		GameObject go = new GameObject("efecto");
		go.AddComponent<EnableCursorStart>().enable = false;
		ParticleSystem a = go.AddComponent<ParticleSystem>();
		GameObject hijo = new GameObject("hijo");
		hijo.transform.SetParent(go.transform);
		ParticleSystem b = hijo.AddComponent<ParticleSystem>();
		go.AddComponent<CFX_ShurikenThreadFix>();
		// CFX_ShurikenThreadFix turns off emission on the object's and its child's particle
		// systems. It restores and plays both within two frames, and re-activating the object
		// repeats this.
		Assert.False(a.enableEmission || b.enableEmission);
		Scenes.Run(2);
		Assert.True(a.enableEmission && a.isPlaying && b.enableEmission && b.isPlaying);
		Assert.False(Cursor.visible);
		go.SetActive(false);
		go.SetActive(true);
		Assert.False(a.enableEmission || b.enableEmission);
		Scenes.Run(2);
		Assert.True(a.enableEmission && b.enableEmission);
	}
}
