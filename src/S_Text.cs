/*
 * Builds the centre-screen interaction label and sizes its background panel to fit the text.
 */
using TMPro;
using UnityEngine;

public static class S_Text
{
    public static void InteractionUI_Text_Bought_Empty(TMP_Text interactableObjectText, string objectName, bool isBought, bool isEmpty)
    {
        interactableObjectText.text = objectName;

        if (!isBought)
        {
            interactableObjectText.text = "'BUY' " + objectName;
        }

        // Each later check overwrites the earlier text, so an empty item reads is 'EMPTY' even
        // when it is unbought.
        if (isEmpty)
        {
            interactableObjectText.text = objectName + " is 'EMPTY'";
        }
    }
    public static void InteractionUI_BackgroundSize(TMP_Text interactableObjectText, RectTransform interactionUI_Background)
    {
        // Ten units of padding on each side: text 200 wide gives a panel 220 wide.
        var paddingAdjuster = 10f;

        var width = interactableObjectText.preferredWidth + paddingAdjuster * 2;
        var height = interactableObjectText.preferredHeight + paddingAdjuster * 2;

        interactionUI_Background.sizeDelta = new Vector2(width, height);
    }
}
