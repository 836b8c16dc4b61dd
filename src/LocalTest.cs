/*
 * In LateUpdate every frame, writes the localized content of the "reset" entry into this object's
 * Text component.
 */
using UnityEngine;
using Wugner.Localize;
using UnityEngine.UI;

public class LocalTest : MonoBehaviour
{
    public Text textt;
    void Start()
    {
        textt = GetComponent<Text>();
    }

   
    void LateUpdate()
    {
       RuntimeVocabularyEntry vocabularyEntry = Localization.GetEntry("reset");
        textt.text = vocabularyEntry.Content;
    }
}
