/*
 * Builds a UI portrait by copying sprites and visibility from a Skeleton's SpriteRenderers into
 * matching Image layers. SetImage copies all twelve parts, and SetImageWithColor also tints them.
 * The SetTo methods replace single layers with cheat-manager or cheeky sprites. A later SetImage
 * overwrites those layers, so the SetTo calls must come after it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICharacterIcon : GameClass
{
    public Image head;
    public Image hurtFace;

	public Image helm;
	public Image shoulder;
	public Image body;

	public Image mainHand;
	public Image mainItem;
	public Image offHand;
	public Image offItem;

	public Image legs;
	public Image mainFoot;
	public Image offFoot;

    public void SetToStarWars()
    {
        mainItem.sprite = GetCheatManager().GetRandomLightSaber();
    }

    public void SetToCrown()
    {
        helm.sprite = GetCheatManager().GetCrown();
    }

    public void SetToAnimal()
    {
        helm.sprite = GetCheatManager().GetRandomAnimal();
    }

    public void SetToCheeky(Skeleton skeleton)
    {
        body.sprite = skeleton.cheekyTop;
        legs.sprite = skeleton.cheekyBottom;
    }

    /// <summary>
    /// Sprites are copied first, then one colour is applied to all twelve layers.
    /// </summary>
    public void SetImageWithColor(Skeleton skeleton, Color newColor)
    {
		SetImage(skeleton);
        head.color = newColor;
        hurtFace.color = newColor;

        helm.color = newColor;
        shoulder.color = newColor;
        body.color = newColor;

        mainHand.color = newColor;
        mainItem.color = newColor;
        offHand.color = newColor;
        offItem.color = newColor;

        legs.color = newColor;
        mainFoot.color = newColor;
        offFoot.color = newColor;
    }

    public void SetImage(Skeleton skeleton)
    {
        // A null skeleton leaves every image untouched.
        if (skeleton != null)
        {
            SetSprite(ref head, skeleton.head);
            SetSprite(ref hurtFace, skeleton.hurtFace);

            SetSprite(ref helm, skeleton.helm);
            SetSprite(ref shoulder, skeleton.shoulder);
            SetSprite(ref body, skeleton.body);

            SetSprite(ref mainHand, skeleton.mainHand);
            SetSprite(ref mainItem, skeleton.mainItem);
            SetSprite(ref offHand, skeleton.offHand);
            SetSprite(ref offItem, skeleton.offItem);

            SetSprite(ref legs, skeleton.legs);
            SetSprite(ref mainFoot, skeleton.mainFoot);
            SetSprite(ref offFoot, skeleton.offFoot);
        }
    }

    /// <summary>
    /// An enabled renderer enables the image and copies its sprite. A disabled renderer only
    /// disables the image and keeps its old sprite. The image's GameObject follows the renderer
    /// object's activeSelf, not activeInHierarchy, so a part hidden only by its parent still counts
    /// as active. A null renderer disables and hides the image.
    /// </summary>
    public void SetSprite(ref Image imageToSet, SpriteRenderer spriteRenderer)
    {
        if (spriteRenderer != null)
        {
			if (spriteRenderer.enabled)
            {
				imageToSet.enabled = true;
                imageToSet.sprite = spriteRenderer.sprite;
            }
            else
            {
				imageToSet.enabled = false;
            }

            if (spriteRenderer.gameObject.activeSelf)
            {
                imageToSet.gameObject.SetActive(true);
            }
            else
            {
                imageToSet.gameObject.SetActive(false);
            }
        }
        else
        {
            imageToSet.enabled = false;
            imageToSet.gameObject.SetActive(false);
        }
    }
}
