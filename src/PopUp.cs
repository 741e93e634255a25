using UnityEngine;

public class PopUp : PopUpBase
{
    private const float marginRatioBetweenButtons = 1.1f;

    public TextMesh textTitle;
    protected float offSetYButton = -1.0f;

    protected override void Start ()
    {
        Debug.Log(gameObject.name);
        base.Start ();
    }

    /// <summary>
    /// Builds a vertical column of buttons, one per label. A null label array only resets the
    /// scale.
    /// </summary>
    public void Init(string[] label)
    {
        transform.localScale = new Vector3(1, 1, 1);
        
        if (label == null)
            return;
        
        for(int i=0; i< label.Length; i++)
        {
            GameObject go = (GameObject)Instantiate(Resources.Load("HUD/Button"));
            
            Button newButton = go.GetComponent<Button>();
            
            // Centres the column on the popup, shifted by offSetYButton. For example 3 buttons of
            // height 1 at y 0 give 1.65 - 0.5 - 1 = 0.15, so the buttons sit at 0.15, -0.95 and
            // -2.05.
            float topButtonY = transform.position.y + (marginRatioBetweenButtons * newButton.transform.localScale.y * label.Length / 2)-newButton.transform.localScale.y/2 + offSetYButton;

            newButton.SetLabel(label[i]);
            // The id is the label index, so a button's GetId tells which label was chosen.
            newButton.SetId(i);
            
            newButton.transform.parent = transform;
            // z - 0.1 puts each button just in front of the popup.
            newButton.transform.position = new Vector3(transform.position.x, topButtonY - (i * (marginRatioBetweenButtons * newButton.transform.localScale.y)), transform.position.z - 0.1f);
        }

    }
}
