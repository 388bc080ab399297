/*
 * Shows the check sprite while the pointer is over an unchecked box and hides it when the pointer
 * leaves; checked boxes are left alone.
 */
using UnityEngine;

public class UICheckBoxSprite : MonoBehaviour {
    bool IsInit = false;
    private UISprite sprite;
    private UICheckbox  checkbox;
    void Init()
    {
        if (!IsInit)
        {
            checkbox = GetComponent<UICheckbox>();
            sprite = checkbox.checkSprite;
            IsInit = true;
        }
    }
    void OnHover(bool isOver)
    {
        Init();
        if (sprite != null && checkbox.isChecked == false)
        {
            sprite.alpha = isOver ? 1 : 0;
        }

    }
	
}
