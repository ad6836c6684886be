// Stand-in for NGUI (the UI plugin): the widgets the scripts read and write, kept as plain data,
// UIButtonMessage forwarding a click, and Localization reading the project's language files. Not NGUI.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}
public class UILabel : UIWidget
{
	public string text = "";
}
public class UISprite : UIWidget
{
	public string spriteName = "";
}
public class UISlider : MonoBehaviour { }
public class UIButton : MonoBehaviour { }
public class UIDragObject : MonoBehaviour
{
	public bool mPressed;
}
public class UIDragPanelContents : MonoBehaviour { }
public class UILocalize : MonoBehaviour
{
	public string key = "";
}

/// <summary>Sends its function name to the target, with the clicked object, on a click (the OnClick message).</summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName = "";

	void OnClick()
	{
		if (enabled && target != null) target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>Reads "key = value" lines from Languages/&lt;language&gt;.txt beside the program.</summary>
public class Localization
{
	static Localization current;
	string language;
	readonly Dictionary<string, string> texts = new Dictionary<string, string>();

	public static Localization instance { get { return current ?? (current = new Localization()); } }

	public string currentLanguage
	{
		get { return language; }
		set
		{
			language = value;
			texts.Clear();
			string file = Path.Combine(System.AppContext.BaseDirectory, "Languages", value + ".txt");
			if (!File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file))
			{
				int eq = line.IndexOf('=');
				if (eq > 0) texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
			}
		}
	}

	public string Get(string key)
	{
		string text;
		return texts.TryGetValue(key, out text) ? text : key;
	}
}
