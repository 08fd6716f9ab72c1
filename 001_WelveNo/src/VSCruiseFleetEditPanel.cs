/*
 * Holds the fleet-editing panel: Init points the shared static fields of VSCruiseFleetUIEvent at
 * the player and one cruise fleet, which every slot then reads. Free hands that fleet to
 * VSWorldData.cruiseFleets and clears both references. Show and Hide slide the panel in from the
 * left and out to the right. Init must run before any slot's Start or redraw, because those read
 * VSCruiseFleetUIEvent.dataFleet.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class VSCruiseFleetEditPanel : MonoBehaviour
{
	public RectTransform mainPanel;
	private VSCruiseFleetMainGridPanel[] grids;
	
	/// <summary>
	/// Starts true, so a first Show call returns at once unless Hide ran earlier.
	/// </summary>
	private bool _shown = true;
    public int fleetId { get; private set; }

	public void Init(int fleetId)
	{
		this.fleetId = fleetId;
		VSCruiseFleetUIEvent.player = WorldData.player;
		VSCruiseFleetUIEvent.dataFleet = WorldData.player.cruiseFleets.Get(fleetId);

        // Re-raising the current item type makes subscribed slots redraw from the fleet that was
        // just assigned.
        VSCruiseFleetUIEvent.ChangeItemType(VSCruiseFleetUIEvent.curItemType);
    }
	
	public void Free()
	{
		// This must come before the clear, since the call takes the fleet from the shared field.
		VSWorldData.cruiseFleets.DTRL_LazyPushOneUnits(VSCruiseFleetUIEvent.dataFleet);
	    VSCruiseFleetUIEvent.player = null;
	    VSCruiseFleetUIEvent.dataFleet = null;
	}
	
	public void Show(float time = 0.25f)
	{
		if (_shown)
		{
			return;
		}
        
		this.gameObject.SetActive(true);
		_shown = true;
		
		// Killing without completing stops a pending Hide tween before its OnComplete can
		// deactivate the panel that is now being shown.
		DOTween.Kill(this, false);
		DOTween.Kill(mainPanel, false);
		
		if (time > 0)
		{
		    // The panel is parked 1080 units to the left, and StartMove waits `time` seconds
		    // before sliding it back.
		    this.mainPanel.transform.localPosition = new Vector3(-1080, this.mainPanel.transform.localPosition.y, 0);
            StartCoroutine(StartMove(time));
        }
		else
		{
            this.mainPanel.transform.localPosition = new Vector3(0, this.mainPanel.transform.localPosition.y, 0);
		}
        

    }

    /// <summary>
    /// Waits in real time and then moves 1080 * 4 = 4320 units per unscaled second, so the
    /// 1080-unit trip takes about 0.25 s. Mathf.MoveTowards lands exactly on 0, so the equality
    /// test ends the loop.
    /// </summary>
    private IEnumerator StartMove(float duration)
    {
        yield return new WaitForSecondsRealtime(duration);

        while (true)
        {
            Vector3 curPos = this.mainPanel.transform.localPosition;
            float localX = curPos.x;

            float deltaT =  Time.unscaledDeltaTime;
            if (deltaT <= 0)
            {
                // If a frame reports no unscaled time, a 30 fps step is assumed so the slide still
                // moves.
                deltaT = 1f / 30f;
            }

            localX = Mathf.MoveTowards(localX, 0, deltaT * 1080 * 4f);

            this.mainPanel.transform.localPosition = new Vector3(localX, this.mainPanel.transform.localPosition.y, 0); ;
            if (localX == 0)
            {
                break;
            }

            yield return null;
        }
    }

    public void Hide(float time = 0.25f)
	{
		if (!_shown)
		{
			return;
		}
        
		_shown = false;
		
		if (time > 0)
		{
			// Hide always starts from x = 0, whatever the current position. SetUpdate(true) keeps
			// the tween running while the game is paused by timescale.
			mainPanel.transform.localPosition = Vector3.zero;
            mainPanel.DOLocalMoveX(1080, time).SetUpdate(true).OnComplete(() =>
			{
				gameObject.SetActive(false);
			});
		}
		else
		{
			gameObject.SetActive(false);
		}
        

    }
}
