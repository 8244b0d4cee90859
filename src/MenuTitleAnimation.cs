/*
 * Plays a menu intro from Start: the title, star, skull and menu buttons are hidden by zero alpha
 * or zero scale, then revealed in turn by iTween tweens whose value callbacks set image alpha. The
 * shared menu state stays None for the whole sequence and becomes Menu only after the last
 * button's tween has started.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MenuTitleAnimation : MonoBehaviour
{
    public UnityEngine.UI.Image obj_Title;             // "The best free running parkour game" 화면으로 들어오기 전에 보여지는 타이틀 메뉴 UI
    public UnityEngine.UI.Image obj_Star;
    public UnityEngine.UI.Image Obj_Skull;

    public GameObject[] arr_ScalingObjects;  // 메뉴 버튼
    void Start()
    {
        StartCoroutine(EntryAnimation());
    }

    // 전환 연출
    public IEnumerator EntryAnimation(float delaytime = 0f)
    {
        StaticVariables.mMenuState = e_MENU_STATE.None;

        obj_Star.transform.localScale = Vector3.zero;  // 사이즈 초기화
        onUpdateTitle(0f);
        onUpdateSkull(0f);
        onUpdateStar(0f);
        for (int i = 0; i < arr_ScalingObjects.Length; i++)
            arr_ScalingObjects[i].transform.localScale = Vector3.zero;

        // With the default delay of 0 the reveal starts at once; the whole run takes delay + 2.35
        // s + 0.15 s per button, e.g. 2.8 s for three buttons.
        yield return new WaitForSeconds(delaytime);

        // 첫째 화면
        // --- Text 등장
        iTween.ValueTo(obj_Title.gameObject, iTween.Hash("from", 0f, "to", 1f, "onupdate", "onUpdateTitle", "onupdatetarget", this.gameObject, "time", 1.5f));
        yield return new WaitForSeconds(1f);

        // --- Star 등장
        obj_Star.transform.localScale = Vector3.one * 10f;
        iTween.ValueTo(obj_Star.gameObject, iTween.Hash("from", 0f, "to", 1f, "onupdate", "onUpdateStar", "onupdatetarget", this.gameObject, "time", 0.5f));
        iTween.ScaleTo(obj_Star.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.5f, "easetype", iTween.EaseType.easeOutBounce));
        yield return new WaitForSeconds(1f);

        // 둘째 화면
        iTween.ValueTo(obj_Title.gameObject, iTween.Hash("from", 0f, "to", 1f, "onupdate", "onUpdateSkull", "onupdatetarget", this.gameObject, "time", 0.5f));
        yield return new WaitForSeconds(0.25f);

        for (int i = 0; i < arr_ScalingObjects.Length; i++)
        {
            // Each button starts tilted -45 degrees and turns back upright while it scales up; the
            // 0.15 s wait staggers the buttons.
            arr_ScalingObjects[i].transform.localEulerAngles = new Vector3(0f, 0f, -45f);

            iTween.ScaleTo(arr_ScalingObjects[i], iTween.Hash("scale", Vector3.one, "time", 0.35f, "easetype", iTween.EaseType.easeOutBounce, "islocal", true));
            iTween.RotateTo(arr_ScalingObjects[i], iTween.Hash("rotation", Vector3.zero, "time", 0.25f, "easetype", iTween.EaseType.easeOutSine));

            yield return new WaitForSeconds(0.15f);
        }

        yield return new WaitForSeconds(0.1f);
        StaticVariables.mMenuState = e_MENU_STATE.Menu;

    }

    // iTween에 의해 호출됨
    public void onUpdateTitle(float val)
    {
        // Alpha comes straight from the tweened 0-to-1 value; RGB is forced to white, replacing
        // any tint.
        obj_Title.color = new Color(1, 1, 1, val);
    }
    public void onUpdateStar(float val)
    {
        obj_Star.color = new Color(1, 1, 1, val);
    }
    public void onUpdateSkull(float val)
    {
        Obj_Skull.color = new Color(1, 1, 1, val);
    }
}
