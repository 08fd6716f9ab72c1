/*
 * Shows a ten-reward chest draw. Draw10 fills the ten grid slots with results in the order given
 * by CibaRandom.CreateDisorderNumberArray and hides them. It then fills the show node's children
 * from showList with only the first visible, and starts the _Open coroutine. The coroutine cycles
 * the show items every 0.1 s for at least one second and until the request has its response. It
 * then hides the show node, reveals the grid slots one every 0.25 s with a sound, and finally
 * calls onChestOpened.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WelveNo;
public class VSChestDraw10 : MonoBehaviour
{
    public Transform gridNode;
    public Transform showNode;

    private int _curShow;

    public void Draw10(List<IReward> results, List<IReward> showList, CibaRequest request, System.Action onChestOpened)
    {
        int[] shuffledIndices = CibaRandom.CreateDisorderNumberArray(results.Count);
        int index;
        // The grid slots are filled here but kept hidden until _Open reveals them.
        for (index = 0; index < 10; index++)
        {
            var item = gridNode.GetChild(index).GetComponent<VSChestItem>();
            item.Show(results[shuffledIndices[index]]);
            item.gameObject.SetActive(false);
        }

        showNode.gameObject.SetActive(true);
        index = 0;
        for (; index < showList.Count; index++)
        {
            var item = showNode.GetChild(index).GetComponent<VSChestItem>();
            item.Show(showList[index]);
            // Only item 0 is visible, which matches _curShow being reset to 0 before cycling
            // starts.
            item.gameObject.SetActive(index == 0);
        }
        // Children beyond showList are hidden so they never appear outside the cycle.
        for (; index < showNode.childCount; index++)
        {
            showNode.GetChild(index).gameObject.SetActive(false);
        }

        _curShow = 0;
        StartCoroutine(_Open(request, onChestOpened));
    }

    IEnumerator _Open(CibaRequest request, System.Action onChestOpened)
    {
        float lifeTime = 1.0f;
        float showChangeTimer = 0.1f;
        // Cycles for a full second even if the response has already arrived.
        while (lifeTime > 0)
        {
            lifeTime -= Time.unscaledDeltaTime;
            showChangeTimer -= Time.unscaledDeltaTime;
            if (showChangeTimer <= 0)
            {
                showChangeTimer = 0.1f;
                showNode.GetChild(_curShow).gameObject.SetActive(false);
                // Wraps around after 10 items, so slot 9 is followed by slot 0.
                _curShow = (_curShow + 1) % 10;
                showNode.GetChild(_curShow).gameObject.SetActive(true);
            }

            yield return null;
        }
        // Keeps cycling for as long as the response is still pending.
        while (request.isRsp == false)
        {
            showChangeTimer -= Time.unscaledDeltaTime;
            if (showChangeTimer <= 0)
            {
                showChangeTimer = 0.1f;
                showNode.GetChild(_curShow).gameObject.SetActive(false);
                _curShow = (_curShow + 1) % 10;
                showNode.GetChild(_curShow).gameObject.SetActive(true);
            }

            yield return null;
        }

        // Waits out what is left of the current 0.1 s interval before hiding the show node.
        yield return new WaitForSecondsRealtime(showChangeTimer);
        showNode.gameObject.SetActive(false);

        // Ten reveals at 0.25 s each means onChestOpened runs about 2.5 s after the show node
        // hides.
        for (int i = 0; i < 10; i++)
        {
            var item = gridNode.GetChild(i);
            item.gameObject.SetActive(true);
            VSAudioPlayer.PlayOneShot(VSAudio.UIChestOpen, 0.75f);
            yield return new WaitForSecondsRealtime(0.25f);
        }

        onChestOpened();
    }
}
