/*
 * Opens the "ErrorLog" scene when a press on this UI element lasts more than two seconds; a
 * shorter press does nothing. The drag handlers are left empty.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

class CibaErrorLogButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IEndDragHandler
{

    bool startIn;
    float time;
    void GotoLogShow()
    {
        SceneManager.LoadScene("ErrorLog");
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        startIn = true;
        time = Time.time;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // A press at 5.0 released at 7.5 lasts 2.5 seconds, which is more than 2, so the scene
        // loads. startIn makes sure a release only counts after a press on this element.
        if(Time.time-time>2&&startIn)
        {
            GotoLogShow();
        }
        
        startIn = false;
    }
}
