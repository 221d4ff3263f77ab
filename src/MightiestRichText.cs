/*
 * Builds a text block from one UI object per character, with animation settings taken from inline
 * tags. GenerateText removes the existing children and walks m_Text once. The first character and
 * each newline start a new Line object. A tag such as <Delay=0.05> or </Delay> changes the current
 * value of that setting. Other characters except '>' become Character objects under the current
 * line, and their AnimatedText receives every setting that is currently set. Start loads both
 * prefabs, sets a fixed message and generates it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof (VerticalLayoutGroup))]
[RequireComponent (typeof (CanvasRenderer))]
public class MightiestRichText : MonoBehaviour{
	/// <summary>
	/// A value of -1 marks a setting as unset; only values other than -1 are written into each
	/// character.
	/// </summary>
	private float m_Delay = -1;
	private float m_FadeInTime = -1;
	private float m_ShakedecreaseFactor = -1;
	private float m_ShakeFrequency = -1;
    private float m_ShakeIntensity = -1;

    [HideInInspector]
    public string m_Text;
  
	private GameObject m_LinePrefab;
	private GameObject m_CharacterPrefab;

	private GameObject aux_LinePrefab;
	private GameObject aux_CharacterPrefab;
	private float mAcumulatedDelay;

    [ExecuteInEditMode]
	void Start(){
        m_LinePrefab = Resources.Load<GameObject>("Prefabs/UI/Line");
        m_CharacterPrefab = Resources.Load<GameObject>("Prefabs/UI/Character");

        m_Text = "<Delay=0.05><FadeInTime=1.21><ShakeIntensity=0.4>Congratulations!</ShakeIntensity>" +
        ", you've managed to escape the dungeon, you can now return to <ShakeIntensity=0.4>terrorize the kingdom!</ShakeIntensity></FadeInTime></Delay>";

        GenerateText();
	}

	public void GenerateText(){
		if (m_LinePrefab == null)
            m_LinePrefab = Resources.Load<GameObject>("Prefabs/UI/Line");
        if (m_CharacterPrefab == null)
            m_CharacterPrefab = Resources.Load<GameObject>("Prefabs/UI/Character");

		// Each run starts with every value unset and no accumulated delay.
		m_Delay = m_FadeInTime = m_ShakedecreaseFactor = m_ShakeFrequency = m_ShakeIntensity = -1;
		mAcumulatedDelay = 0;
		
		List<GameObject> children = new List<GameObject>();
        foreach (Transform child in transform)
            children.Add(child.gameObject);
        // Children are first gathered into a list and destroyed afterwards, so the transform is
        // not changed while it is being enumerated.
        children.ForEach(child => DestroyImmediate(child));


        Debug.Log(m_Text);
		for (int i=0; i < m_Text.Length; i++){
            // The i == 0 check makes sure a line exists before the first character or tag is
            // handled.
            if (m_Text[i] == '\n' || i == 0)
			{
				aux_LinePrefab = Instantiate(m_LinePrefab);
				aux_LinePrefab.transform.SetParent (transform, false);
			}
            if (m_Text[i] == '<')
            {
                string auxTag = string.Empty;
                float tagValue = -1;

                // This inner loop moves the shared index i to the closing '>'; the outer loop's
                // increment then steps past it.
                for (i =i+1; i < m_Text.Length && m_Text[i] != '>'; i++)
                    auxTag += m_Text[i];


                // A closing tag such as </ShakeIntensity> sets its value back to -1 (unset), so
                // the characters after it keep the prefab's own value.
                if (auxTag[0] != '/')
                {
                    // Only the part after the first '=' is parsed, using the invariant culture so
                    // that '.' is the decimal point. For example, <Delay=0.05> gives the tag Delay
                    // and the value 0.05.
                    string[] subStrings = auxTag.Split('=');

                    auxTag = subStrings[0];
                    tagValue = float.Parse(subStrings[1], CultureInfo.InvariantCulture);
                }
                else
                    auxTag = auxTag.Substring(1);
                // Unknown tag names fall through to default and change nothing.
                switch (auxTag)
                {
                    case "Delay":
                        m_Delay = tagValue;
						// A <Delay=-1> or </Delay> tag also restarts the accumulated delay at 0.
						if(m_Delay==-1)
						{
							mAcumulatedDelay=0;
						}
                        break;
                    case "FadeInTime":
                        m_FadeInTime = tagValue;
                        break;
                    case "ShakedecreaseFactor":
                        m_ShakedecreaseFactor = tagValue;
                        break;
                    case "ShakeFrequency":
                        m_ShakeFrequency = tagValue;
                        break;
                    case "ShakeIntensity":
                        m_ShakeIntensity = tagValue;
                        break;
                    default:
                        break;
                }
                continue;	
            }
			else if (m_Text[i] != '>')
			{
				aux_CharacterPrefab = Instantiate (m_CharacterPrefab);
                aux_CharacterPrefab.GetComponent<Text>().text = m_Text[i].ToString();

                aux_CharacterPrefab.transform.SetParent(aux_LinePrefab.transform, false);

				// With <Delay=0.05>, the first character waits 0, the second 0.05, the third 0.10,
				// and so on, until the delay is reset.
				if (m_Delay != -1)
				{
					aux_CharacterPrefab.GetComponent<AnimatedText> ().m_Delay = mAcumulatedDelay;
					mAcumulatedDelay += m_Delay;
				}
				if (m_FadeInTime != -1)
                {
					aux_CharacterPrefab.GetComponent<AnimatedText>().m_FadeInTime = m_FadeInTime;
                }
				if (m_ShakedecreaseFactor != -1)
				{
					aux_CharacterPrefab.GetComponent<AnimatedText> ().m_ShakedecreaseFactor= m_ShakedecreaseFactor;
				}
				if (m_ShakeFrequency != -1)
				{
					aux_CharacterPrefab.GetComponent<AnimatedText> ().m_ShakeFrequency = m_ShakeFrequency;
				}
				if (m_ShakeIntensity != -1)
				{
					aux_CharacterPrefab.GetComponent<AnimatedText> ().m_ShakeIntensity = m_ShakeIntensity;
				}
            }
		}
	}
			
}
