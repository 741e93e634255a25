/*
 * Navigable button: Start records the text colour, shows the button unselected, registers it with
 * ButtonMgr if active, and optionally clones its TextMesh as a drop shadow. ButtonMgr toggles the
 * overlay, the text colour and the added Shake through SetInSelection and SetOutSelection.
 */
using UnityEngine;

public class ButtonNav : Button {
	public GameObject overlay;
	public bool bTextColorSwitch;
	public Color textColOn;
	private Color textColOff;

	private Shake shake;

	public bool textShadow;
	public Color textShadowColor = new Color(0.0f, 0.0f, 0.0f, 0.5f);
	private TextMesh textShadowMesh;
	public Vector3 textShadowOffset;

	protected override void Awake()
	{
		base.Awake();

		// Shake is added in Awake so that it exists before Start calls SetOutSelection.
		shake = gameObject.AddComponent<Shake>();
	}

	protected override void Start () {
		base.Start();

		if(textMesh != null)
		{
			textColOff = textMesh.color;
		}
		else
		{
			Debug.Log("No Text in "+name);
		}

		// Runs before AddButton, so a button with id 1 still ends up selected, because AddButton
		// highlights it.
		SetOutSelection();
		if(gameObject.activeSelf)
		{
			ButtonMgr.AddButton(this);
		}


		if(textShadow)
		{
			// Instantiating the component clones its GameObject with the current text. The clone
			// is then placed at textShadowOffset from the original and tinted.
			textShadowMesh = (TextMesh)Instantiate(textMesh);
			textShadowMesh.transform.parent = this.transform;
			textShadowMesh.transform.localScale = textMesh.transform.localScale;
			textShadowMesh.transform.rotation = textMesh.transform.rotation;
			textShadowMesh.transform.position = textMesh.transform.position;
			textShadowMesh.transform.Translate(textShadowOffset);
			textShadowMesh.color = textShadowColor;
		}
	}
	
	public void SetInSelection()
	{
		if(overlay == null)
		{
			Debug.LogError("No Overlay :"+gameObject.name);
		}else
		{
			overlay.SetActive(true);
		}
		
		
		if(textMesh != null && bTextColorSwitch)
		{
			textMesh.color = textColOn;
		}
		
		if(shake != null)
		{
			shake.SetShakeEnable(true);
		}
	}

	public void SetOutSelection()
	{
		if(overlay == null)
		{
			Debug.LogError("No Overlay :"+gameObject.name);
		}else
		{
			overlay.SetActive(false);
		}

		if(textMesh != null && bTextColorSwitch)
		{
			textMesh.color = textColOff;
		}

		if(shake != null)
		{
			shake.SetShakeEnable(false);
		}
	}

	public override void SetLabel(string _label)
	{
		base.SetLabel(_label);

		// Keeps the shadow text in step with the label.
		if(textShadowMesh != null)
		{
			textShadowMesh.text = _label;
		}
	}
}
