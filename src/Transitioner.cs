/*
 * Runs the game's screen transitions. Play picks an effect and pushes colour, texture and wipe
 * mask into the in and out configs of the fade and wipe components. A coroutine then plays the
 * chosen screen transition out, waits its out-time plus any extra delay, and plays it back in.
 * _effect, _showTexture and _color persist between calls. Effect 0 means fade, and 1..N selects
 * WipeTextures[effect - 1]. Battle mode forces the fade and adds 2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FlipWebApps.BeautifulTransitions.Scripts.Transitions.Camera;
using FlipWebApps.BeautifulTransitions.Scripts.Transitions.Screen;
using FlipWebApps.BeautifulTransitions.Scripts.Transitions;

public class Transitioner : GameClass
{
    // Camera Version - works with the main camera.
    public FadeCamera FadeCamera;

    // Screen version - use when placing it in front of a camera.
    public FadeScreen FadeScreen;

    public WipeCamera WipeCamera;

    // Screen version - use when placing it in front of a camera.
    public WipeScreen WipeScreen;

    public Texture2D[] goodTextures;
    public Texture2D[] evilTextures;
    public Texture2D battleTexture;

    public Texture2D[] WipeTextures;

    /// <summary>
    /// 0 selects the fade. Values 1 to WipeTextures.Length select a wipe mask at index _effect - 1.
    /// </summary>
    private int _effect = 0;
    private bool _showTexture = true;
    private Color _color = Color.white;
     

    public void SetEffect(int effect)
    {
        _effect = effect;
    }

    /// <summary>
    /// Writes the same colour to both configs of all four components, so whichever one runs
    /// matches.
    /// </summary>
    private void SetColor(Color color)
    {
        _color = color;

        // Set the properties
        WipeCamera.InConfig.Color = _color;

        WipeCamera.OutConfig.Color = _color;

        WipeScreen.InConfig.Color = _color;

        WipeScreen.OutConfig.Color = _color;

        FadeCamera.InConfig.Color = _color;

        FadeCamera.OutConfig.Color = _color;

        FadeScreen.InConfig.Color = _color;

        FadeScreen.OutConfig.Color = _color;
    }

    /// <summary>
    /// A random good texture is chosen first, then overridden in priority order: boss mode or
    /// battle mode use battleTexture, and villain mode uses a random evil texture. The integer
    /// Random.Range excludes its upper bound, so the index stays within 0..Length-1.
    /// </summary>
    public void SetShowTexture(bool showTexture)
    {
        _showTexture = showTexture;

        Texture2D newTexture = goodTextures[Random.Range(0, goodTextures.Length)];

        if (GetGameManager().IsInBossMode())
        {
            newTexture = battleTexture;
        }
        else if (GetLevelManager().IsInBattleMode())
        {
            newTexture = battleTexture;
        }
        else if (InVillainMode())
        {
            newTexture = evilTextures[Random.Range(0, evilTextures.Length)];
        }

        // The texture is still chosen when showTexture is false, but null is what gets assigned.
        Texture2D transitionTexture = _showTexture ? newTexture : null;

        // Set the properties
        WipeCamera.InConfig.Texture = transitionTexture;

        WipeCamera.OutConfig.Texture = transitionTexture;

        WipeScreen.InConfig.Texture = transitionTexture;

        WipeScreen.OutConfig.Texture = transitionTexture;

        FadeCamera.InConfig.Texture = transitionTexture;

        FadeCamera.OutConfig.Texture = transitionTexture;

        FadeScreen.InConfig.Texture = transitionTexture;

        FadeScreen.OutConfig.Texture = transitionTexture;
    }

    /// <summary>
    /// Leaves the masks unchanged for the fade (0) or an out-of-range effect. For example, effect 3
    /// uses WipeTextures[2]. Only the wipe components take a mask.
    /// </summary>
    public void SetWipeTexture()
    {
        if (_effect < 1) return;

        if (_effect > WipeTextures.Length) return;

        var texture = WipeTextures[_effect - 1];

        // Set the properties
        WipeCamera.InConfig.MaskTexture = texture;

        WipeCamera.OutConfig.MaskTexture = texture;

        WipeScreen.InConfig.MaskTexture = texture;

        WipeScreen.OutConfig.MaskTexture = texture;
    }

    public void Play()
    {
        // Re-applies the stored settings. SetShowTexture picks a fresh random texture on each
        // call.
        SetShowTexture(_showTexture);
        SetColor(_color);
        
        float extraDelay = 0f;

        if (GetLevelManager().IsInBattleMode())
        {
            extraDelay = 2f;
        }

        // Initialize the transition
        SetEffect(Random.Range(1, WipeTextures.Length + 1));

        if (GetLevelManager().IsInBattleMode())
        {
            SetEffect(0);
        }

        // Only the screen components are started here. The camera components just receive the same
        // settings.
        if (_effect == 0)
        {
            StartCoroutine(PlayInternal(FadeScreen, extraDelay));
        }
        else
        {
            StartCoroutine(PlayInternal(WipeScreen, extraDelay)); 
        }
        
    }
    /// <summary>
    /// Re-applies colour, texture and mask in that order, so this coroutine is configured even when
    /// started directly. Called from Play, SetShowTexture rolls the random texture a second time,
    /// and this later choice is the one shown. InitTransitionOut runs before TransitionOut. The
    /// wait is the out-time of this single transition plus extraTime, and only then does
    /// TransitionIn start.
    /// </summary>
    public IEnumerator PlayInternal(TransitionBase transitionBase, float extraTime)
    {
        SetColor(_color);
        SetShowTexture(_showTexture);
        SetWipeTexture();

        List<TransitionBase> transitions = new List<TransitionBase>();
        transitions.Add(transitionBase);
        float transitionTime = TransitionHelper.GetTransitionOutTime(transitions);

        transitionBase.InitTransitionOut();

        transitionBase.TransitionOut();

        yield return new WaitForSeconds(transitionTime + extraTime);

        transitionBase.TransitionIn();
    }
}
