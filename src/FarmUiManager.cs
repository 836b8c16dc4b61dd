/*
 * Slides the farm menu panel along x between the closed and opened marker transforms with DOTween
 * when the menu button is clicked, and swaps the button sprite to match. The panel starts at the
 * closed marker.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Werewolf.Farm.Components;
using Funly.SkyStudio;

public class FarmUiManager : MonoBehaviour
{
    #region Fields
    public Button openMenuFarmBttn;
    public GameObject farmMenuPanel;
   

    public Sprite openedImg;
    public Sprite closedImg;
    private bool open;
    private Vector3 position;
    private Image buttonImage;
    public Transform closedPos;
    public Transform openedPos;
    #endregion
    void Start()
    {
        // SetMenuToStartPos runs first, since it assigns buttonImage used here.
        SetMenuToStartPos();
        openMenuFarmBttn.onClick.AddListener(() =>
        {
            open = !open;
            if (open)
            {
                position = openedPos.position;
                // The panel is activated when opening but never deactivated here, so it stays
                // visible as it slides back.
                farmMenuPanel.SetActive(open);
                buttonImage.sprite = openedImg;
                
            }
            else
            {
                position = closedPos.position;
                buttonImage.sprite = closedImg;
            }
            farmMenuPanel.transform.DOMoveX(position.x, 1.3f).SetEase(Ease.Linear); ;
        });
    }
    public void SetMenuToStartPos()
    {
        buttonImage = openMenuFarmBttn.GetComponent<Image>();
        buttonImage.sprite = closedImg;
        // A 0.01 s tween snaps the panel to the closed x position at start.
        farmMenuPanel.transform.DOMoveX(closedPos.position.x, 0.01f).SetEase(Ease.Linear); ;
    }
}
