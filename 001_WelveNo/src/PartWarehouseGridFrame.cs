/*
 * Manages one warehouse grid cell. Awake records the colors of the frame child and of the cell's
 * own background, then creates a PartGridButton from the prefab and stretches it to fill the cell.
 * frameEnable dims or brightens the cell, and the other methods show, hide or refresh that button.
 */
using UnityEngine;
using AlviTec;
using UnityEngine.UI;
using CString;
using System;

public class PartWarehouseGridFrame : MonoBehaviour
{
    public GameObject prefabPartGridButton;

    [HideInInspector]
    public PartGridButton partGridButton;

    protected Image imageBottom;
    protected Image imageFrame;
    protected Color colorBottom;
    protected Color colorFrame;

    void Awake()
    {
		// The frame image must be the first child when Awake runs, before the button clone is
		// added.
		this.imageFrame = this.transform.GetChild(0).GetComponent<Image>();
        colorFrame = imageFrame.color;
        imageBottom = transform.GetComponent<Image>();
        colorBottom = imageBottom.color;

        var clone = UnityEngine.Object.Instantiate(prefabPartGridButton);
        clone.transform.SetParent(this.transform);
        clone.transform.localScale = Vector3.one;
        // The clone is later moved to the last sibling, so it draws above the frame image.
        clone.transform.SetAsFirstSibling();

        this.partGridButton = clone.GetComponent<PartGridButton>();
        var rt = partGridButton.transform as RectTransform;
        // Stretch anchors with zero offsets make the button fill the whole cell.
        rt.anchorMax = Vector2.one;
        rt.anchorMin = Vector2.zero;
        rt.offsetMax = Vector2.zero;
        rt.offsetMin = Vector2.zero;

        if (partGridButton != null)
        {
            partGridButton.transform.SetAsLastSibling();
        }
    }

    /// <summary>
    /// Both colors keep their hue and are set to 60% alpha when enabled or 15% when disabled.
    /// Disabling also hides the button, but enabling does not show it again; ShowPartGrid does
    /// that.
    /// </summary>
    public bool frameEnable
    {
        set
        {
            if (value)
            {
                imageFrame.color = CibaColor.Alpha(colorFrame, 0.6f);
                imageBottom.color = CibaColor.Alpha(colorBottom, 0.6f);
            }
            else
            {
                imageFrame.color = CibaColor.Alpha(colorFrame, 0.15f);
                imageBottom.color = CibaColor.Alpha(colorBottom, 0.15f);
                partGridButton.gameObject.SetActive(false);
            }

        }
    }

    public void HidePartGrid()
    {
        partGridButton.gameObject.SetActive(false);
    }

    public PartGridButton ShowPartGrid()
    {
        partGridButton.gameObject.SetActive(true);
        return partGridButton;
    }

    /// <summary>
    /// Both refresh methods skip an inactive button.
    /// </summary>
    public void Refresh()
    {
        if (partGridButton.gameObject.activeSelf)
        {
            partGridButton.Refresh();
        }
    }

    public void RefreshSelect()
    {
        if (partGridButton.gameObject.activeSelf)
        {
        	partGridButton.RefreshSelect();
        }
    }

}
