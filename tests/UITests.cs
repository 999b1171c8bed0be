/*
 * xUnit tests for UI windows, progress bars, slot assignment and equipment, all driven through the
 * same test harness. Each test starts with Engine.Reset(), builds GameObjects and components, then
 * calls Engine.Step() to advance before asserting. Key presses are queued with Input.SetKeyUp
 * ahead of the Step that should see them. The last test sets the static UIItemSlot.heldItem, so it
 * clears it before returning.
 */
using UnityEngine;
using Xunit;

public class UITests
{
	/// <summary>
	/// Builds a UIWindow on its own GameObject, named from the id, with the given ID and open
	/// state.
	/// </summary>
	static UIWindow Ventana(int id, bool abierta)
	{
		UIWindow w = new GameObject("ventana" + id).AddComponent<UIWindow>();
		w.ID = id;
		w.IsOpen = abierta;
		return w;
	}

	[Fact]
	public void Escape_CierraLasVentanasOAlternaElMenu()
	{
		Engine.Reset();
		UIWindow inv = Ventana(1, true), mapa = Ventana(2, true), menu = Ventana(5, false);
		new GameObject("escape").AddComponent<RnMUI_EscapeListener>();
		Engine.Step();
		Assert.True(inv.IsOpen);
		Input.SetKeyUp(KeyCode.Escape);
		Engine.Step();
		Assert.False(inv.IsOpen || mapa.IsOpen || menu.IsOpen);
		Input.SetKeyUp(KeyCode.Escape);
		Engine.Step();
		Assert.True(menu.IsOpen);
		Input.SetKeyUp(KeyCode.Escape);
		Engine.Step();
		Assert.False(menu.IsOpen);
	}

	[Fact]
	public void Barra_LosBotonesLaMuevenYLlenaCargaLaEscena()
	{
		Engine.Reset();
		Engine.AddScene("menu", () => { });
		GameObject go = new GameObject("barra");
		RnMUI_ProgressBar_Buttons botones = go.AddComponent<RnMUI_ProgressBar_Buttons>();
		UIProgressBar barra = go.GetComponent<UIProgressBar>();
		barra.numberOfSteps = 5;
		RnMUI_LoadScene carga = go.AddComponent<RnMUI_LoadScene>();
		carga.sceneName = "menu";
		carga.bar = barra;
		carga.requiredValue = 0.25f;
		// The loader only sees bar changes through this onChange subscription.
		barra.onChange.Add(carga.OnProgress);
		RnMUI_Slider_Buttons slider = new GameObject("slider").AddComponent<RnMUI_Slider_Buttons>();
		Engine.Step();
		slider.OnClickPlus();
		Assert.Equal(0.1f, slider.GetComponent<UISlider>().value, 4);
		botones.OnClickPlus();
		Engine.Step();
		Assert.Equal(0.25f, barra.value);
		// Reaching the required 0.25 on the first click is expected not to load the scene, and
		// stepping back keeps it unloaded; only the second arrival at 0.25 loads "menu".
		Assert.Equal("", Application.loadedLevelName);
		botones.OnClickMinus();
		Engine.Step();
		Assert.Equal("", Application.loadedLevelName);
		botones.OnClickPlus();
		Engine.Step();
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void Asignar_PorIDDesdeLaBaseYSeQuitan()
	{
		Engine.Reset();
		NewUI_ItemDatabase items = ScriptableObject.CreateInstance<NewUI_ItemDatabase>();
		items.items = new[] { new UIItemInfo { ID = 3 }, new UIItemInfo { ID = 7 } };
		NewUI_SpellDatabase hechizos = ScriptableObject.CreateInstance<NewUI_SpellDatabase>();
		hechizos.spells = new[] { new UISpellInfo { ID = 2 }, new UISpellInfo { ID = 4 } };
		GameObject go = new GameObject("ranuras");
		RnMUI_ItemSlot item = go.AddComponent<RnMUI_ItemSlot>();
		RnMUI_EquipSlot equipo = go.AddComponent<RnMUI_EquipSlot>();
		RnMUI_SpellSlot hechizo = go.AddComponent<RnMUI_SpellSlot>();
		RnMUI_Assign_ItemSlot ai = go.AddComponent<RnMUI_Assign_ItemSlot>();
		ai.itemDatabase = items;
		ai.assignItem = 7;
		RnMUI_Assign_EquipSlot ae = go.AddComponent<RnMUI_Assign_EquipSlot>();
		ae.itemDatabase = items;
		ae.assignItem = 3;
		RnMUI_Assign_SpellSlot asp = go.AddComponent<RnMUI_Assign_SpellSlot>();
		asp.spellDatabase = hechizos;
		asp.assignSpell = 4;
		GameObject sinBase = new GameObject("sinBase");
		sinBase.AddComponent<RnMUI_ItemSlot>();
		sinBase.AddComponent<RnMUI_Assign_ItemSlot>().assignItem = 7;
		Engine.Step();
		Assert.Same(items.items[1], item.GetItemInfo());
		Assert.Same(items.items[0], equipo.GetItemInfo());
		Assert.Same(hechizos.spells[1], hechizo.GetSpellInfo());
		Assert.DoesNotContain(go.GetComponents<MonoBehaviour>(), c => c.GetType().Name.StartsWith("RnMUI_Assign"));
		Assert.Null(sinBase.GetComponent<RnMUI_Assign_ItemSlot>());
	}

	const InvBaseItem.Slot Arma = InvBaseItem.Slot.Weapon;

	static InvBaseItem Base(int id, string modelo)
	{
		// Gives each base item a level range of 2 to 4 and a prefab named after the model, so the
		// spawned clone can be identified by name.
		return new InvBaseItem { id16 = id, slot = Arma, minItemLevel = 2, maxItemLevel = 4, attachment = Engine.Prefab(new GameObject(modelo)) };
	}

	[Fact]
	public void Inventario_EquipaSusItemsYElModeloSeCambia()
	{
		Engine.Reset();
		InvDatabase db = new GameObject("db").AddComponent<InvDatabase>();
		db.items.Add(Base(5, "espada"));
		db.items.Add(Base(6, "hacha"));
		GameObject heroe = new GameObject("heroe");
		// ID 9 is not in the database, so only ID 5 can be equipped.
		heroe.AddComponent<EquipItems>().itemIDs = new[] { 9, 5 };
		Transform mano = new GameObject("mano").transform;
		mano.SetParent(heroe.transform);
		mano.localPosition = Vector3.up;
		mano.gameObject.AddComponent<InvAttachmentPoint>().slot = Arma;
		System.IO.TextWriter salida = System.Console.Out;
		System.IO.StringWriter log = new System.IO.StringWriter();
		// Console output is global, so it is redirected only around the Step and restored at once,
		// keeping the log to this frame's messages.
		System.Console.SetOut(log);
		Engine.Step();
		System.Console.SetOut(salida);
		Assert.Contains("Can't resolve the item ID of 9", log.ToString());
		Assert.Null(heroe.GetComponent<EquipItems>());
		InvEquipment eq = heroe.GetComponent<InvEquipment>();
		Assert.Same(db.items[0], eq.GetItem(Arma).baseItem);
		Assert.InRange(eq.GetItem(Arma).itemLevel, 2, 4);
		// The attachment is expected to become the only child of the weapon point, at that point's
		// world position.
		Assert.Equal("espada(Clone)", mano.GetChild(0).name);
		Assert.True(mano.GetChild(0).position == Vector3.up);
		EquipRandomItem boton = new GameObject("boton").AddComponent<EquipRandomItem>();
		boton.equipment = eq;
		// The equipped pick is random, so clicking stops once the axe is equipped or after 50
		// tries.
		for (int i = 0; i < 50 && eq.GetItem(Arma).baseItem != db.items[1]; i++) boton.SendMessage("OnClick");
		Assert.Equal(1, eq.GetItem(Arma).id);
		Engine.Step();
		// After the next Step the old sword model is expected to be replaced, not kept beside the
		// axe.
		Assert.Equal(1, mano.childCount);
		Assert.Equal("hacha(Clone)", mano.GetChild(0).name);
	}

	[Fact]
	public void Ranuras_CambianElItemDelCursor()
	{
		Engine.Reset();
		InvGameItem a = new InvGameItem(1, new InvBaseItem { slot = Arma }), b = new InvGameItem(2, new InvBaseItem { slot = Arma });
		InvEquipment eq = new GameObject("heroe").AddComponent<InvEquipment>();
		eq.Equip(a);
		UIEquipmentSlot ranura = new GameObject("ranura").AddComponent<UIEquipmentSlot>();
		ranura.equipment = eq;
		ranura.slot = Arma;
		UIStorageSlot bolsa = new GameObject("bolsa").AddComponent<UIStorageSlot>();
		bolsa.storage = bolsa.gameObject.AddComponent<UIItemStorage>();
		bolsa.slot = 2;
		InvGameItem escudo = new InvGameItem(3, new InvBaseItem { slot = InvBaseItem.Slot.Shield });
		UIItemSlot.heldItem = escudo;
		ranura.SendMessage("OnClick");
		Assert.Same(escudo, UIItemSlot.heldItem);
		Assert.Same(a, eq.GetItem(Arma));
		UIItemSlot.heldItem = b;
		ranura.SendMessage("OnClick");
		Assert.Same(b, eq.GetItem(Arma));
		Assert.Same(a, UIItemSlot.heldItem);
		bolsa.SendMessage("OnClick");
		Assert.Same(a, bolsa.storage.GetItem(2));
		Assert.Null(UIItemSlot.heldItem);
		bolsa.SendMessage("OnClick");
		Assert.Same(a, UIItemSlot.heldItem);
		Assert.Null(bolsa.storage.GetItem(2));
		// heldItem is static, so it is cleared to keep it from leaking into other tests.
		UIItemSlot.heldItem = null;
	}
}
