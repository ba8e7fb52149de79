using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Views
{
	/// <summary>
	/// The game's prefabs in their plainest working form, built in code because the scene and prefab
	/// files are not in the repository. A view builds only the objects its scripts look up or bind:
	/// their fields, names, tags, colliders for what is tapped and cameras for input. Units are
	/// pixels (768x1024 screen, orthographic size 512); each input camera looks at its own region.
	/// Every static class of this namespace with a Register() method registers its prefabs.
	/// </summary>
	public static class ViewKit
	{
		public const float Ortho = 512f;

		public static void RegisterAll()
		{
			foreach (var t in typeof(ViewKit).Assembly.GetTypes().Where(t => t.Namespace == "Views" && t != typeof(ViewKit)))
			{
				var m = t.GetMethod("Register", BindingFlags.Public | BindingFlags.Static, null, Type.EmptyTypes, null);
				if (m != null)
					m.Invoke(null, null);
			}
		}

		/// <summary>The prefab registered at a Resources path, for a prefab field.</summary>
		public static GameObject Prefab(string path)
		{
			return Resources.Load(path) as GameObject;
		}

		public static GameObject Node(string name, Transform parent, float x = 0, float y = 0, float z = 0)
		{
			var go = new GameObject(name);
			if (parent != null)
				go.transform.parent = parent;
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		public static T Add<T>(string name, Transform parent, float x = 0, float y = 0, float z = 0) where T : Component
		{
			return Node(name, parent, x, y, z).AddComponent<T>();
		}

		public static tk2dTextMesh Text(string name, Transform parent, float x, float y, string text = "")
		{
			var t = Add<tk2dTextMesh>(name, parent, x, y);
			t.text = text;
			return t;
		}

		/// <summary>A text mesh that shows a row of the game's texts in the player's language.</summary>
		public static tk2dTextMesh Testo(string name, Transform parent, float x, float y, GoogleFu.Testi.rowIds row)
		{
			var t = Text(name, parent, x, y);
			t.gameObject.AddComponent<tk2dTextMeshFunbers>().rowId = row;
			return t;
		}

		public static tk2dSlicedSprite Sliced(string name, Transform parent, float x, float y, float w, float h)
		{
			var s = Add<tk2dSlicedSprite>(name, parent, x, y);
			s.dimensions = new Vector2(w, h);
			return s;
		}

		/// <summary>A tappable object: a box collider and a TouchableBehavior.</summary>
		public static TouchableBehavior Touchable(string name, Transform parent, float x, float y, float w = 300, float h = 70)
		{
			var go = Node(name, parent, x, y);
			go.AddComponent<BoxCollider>().size = new Vector3(w, h, 1);
			return go.AddComponent<TouchableBehavior>();
		}

		/// <summary>A button, with its label when given.</summary>
		public static ButtonBehaviour Button(string name, Transform parent, float x, float y, float w = 300, float h = 70, GoogleFu.Testi.rowIds? label = null)
		{
			var b = Touchable(name, parent, x, y, w, h).gameObject.AddComponent<ButtonBehaviour>();
			b.gameObject.AddComponent<ButtonTransformEffects>();
			if (label != null)
				Testo(name + "Testo", b.transform, 0, 0, label.Value);
			return b;
		}

		/// <summary>An orthographic camera with its own FingerManagerEvolution, looking at (x, y); it takes
		/// the finger in the lists' group too (MenuPrincipaleManager.GruppoLista), so a drag that starts
		/// on a row scrolls the list behind it.</summary>
		public static FingerManagerEvolution InputCamera(string name, Transform parent, float x, float y, float depth)
		{
			var go = Node(name, parent, x, y, -100);
			var cam = go.AddComponent<Camera>();
			cam.orthographicSize = Ortho;
			cam.depth = depth;
			var fme = go.AddComponent<FingerManagerEvolution>();
			fme.cam = cam;
			fme.ActiveGroups.Add(MenuPrincipaleManager.GruppoLista);
			return fme;
		}
	}
}
