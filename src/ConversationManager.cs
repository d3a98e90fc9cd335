/*
 * Plays short conversations as one floating text line placed near the speaking entity, driven by a
 * single coroutine loop that restarts itself. Each cycle shows the current line or finishes the
 * conversation. It then advances the line, starts a random new conversation after a cooldown, or
 * swaps in a queued unlock conversation. Unlock conversations wait on a separate 8-second timer.
 * Recently played conversations rest in a disallowed list before they can be picked again, and a
 * game refresh finishes any running conversation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ConversationManager : GameClass
{
    public Conversation[] goodConversations;
    public Conversation[] evilConversations;
    public Text mainText;
    private RectTransform mainTextHolder;
    public Conversation activeConversation;
    public Conversation unlockConversation;
    public int conversationProgress;
    /// <summary>
    /// Counts down once per cycle. A new main conversation may start only at zero or below, and
    /// because the count begins at 0 the first one can start on the first cycle.
    /// </summary>
    private int mainConversationCooldown;
    private bool waitingForUnlock;
    /// <summary>
    /// Set when the 8-second timer ends, so the next cycle swaps the queued conversation in.
    /// </summary>
    private bool canStartUnlock;
    public List<Conversation> activeGoodConversations = new List<Conversation>();
    public List<Conversation> activeEvilConversations = new List<Conversation>();
    public List<Conversation> disallowedGoodConversations = new List<Conversation>();
    public List<Conversation> disallowedEvilConversations = new List<Conversation>();

    public ConversationManager()
    {
    }

    /// <summary>
    /// Started and stopped by name, because StopCoroutine with a string stops only coroutines
    /// started with that string.
    /// </summary>
    private IEnumerator UnlockConversation()
    {
        yield return new WaitForSeconds(8f);
        this.waitingForUnlock = false;
        this.canStartUnlock = true;
    }

    private IEnumerator UpdateConversationIEnumerator()
    {
        yield return new WaitForSeconds(1f);
        this.UpdateConversation();
        yield return new WaitForSeconds(3f);
        if (!this.canStartUnlock)
        {
            this.CheckForNewMainConversation();
        }
        else
        {
            // Replaces whatever conversation is running without completing it, from its first line.
            this.activeConversation = this.unlockConversation;
            this.conversationProgress = 0;
            this.unlockConversation = null;
            this.canStartUnlock = false;
        }
        base.StartCoroutine(this.UpdateConversationIEnumerator());
        yield break;
    }

    public void StartUnlockConversation(Conversation newUnlockConversation)
    {
        // A second call before the timer ends replaces the queued conversation and restarts the
        // full 8 seconds.
        this.unlockConversation = newUnlockConversation;
        this.waitingForUnlock = true;
        base.StopCoroutine("UnlockConversation");
        base.StartCoroutine("UnlockConversation");
    }

    public void StartBossConversation(Conversation newBossConversation)
    {
        this.activeConversation = newBossConversation;
        // Also cancels a pending unlock wait, which then starts again.
        base.StopAllCoroutines();
        if (this.waitingForUnlock)
        {
            base.StartCoroutine("UnlockConversation");
        }
        // The cycle starts over, so the boss conversation's line appears one second later.
        base.StartCoroutine(this.UpdateConversationIEnumerator());
    }

    private void Awake()
    {
        this.mainTextHolder = this.mainText.GetComponent<RectTransform>();
    }

    private void Start()
    {
        this.GetGameManager().refreshGame -= new GameManager.RefreshGameNow(this.FinishConversation);
        this.GetGameManager().refreshGame += new GameManager.RefreshGameNow(this.FinishConversation);
    }

    private void OnEnable()
    {
        // On first enable the game manager may not exist yet; Start subscribes as well, after
        // removing this one, so the handler is listed once.
        if (this.GetGameManager() != null)
        {
            GameManager.gameManager.refreshGame += new GameManager.RefreshGameNow(this.FinishConversation);
        }
    }

    private void OnDisable()
    {
        GameManager.gameManager.refreshGame -= new GameManager.RefreshGameNow(this.FinishConversation);
    }

    public void Initialize()
    {
        this.activeGoodConversations.Clear();
        this.activeEvilConversations.Clear();
        for (int i = 0; i < this.goodConversations.Length; i++)
        {
            this.activeGoodConversations.Add(this.goodConversations[i]);
        }
        for (int j = 0; j < this.evilConversations.Length; j++)
        {
            this.activeEvilConversations.Add(this.evilConversations[j]);
        }
        // Each call starts another loop. Only FinishConversation and StartBossConversation stop
        // running loops.
        base.StartCoroutine(this.UpdateConversationIEnumerator());
    }

    public void StartNewMainConversation()
    {
        List<Conversation> conversations = this.activeGoodConversations;
        if (this.InVillainMode())
        {
            conversations = this.activeEvilConversations;
        }
        this.StartNewConversation(conversations);
    }

    public void StartNewConversation(List<Conversation> conversationsToCheck)
    {
        List<Conversation> conversations = new List<Conversation>();
        for (int i = 0; i < conversationsToCheck.Count; i++)
        {
            if (conversationsToCheck[i].CanStartConversation())
            {
                conversations.Add(conversationsToCheck[i]);
            }
        }
        // When nothing qualifies, nothing changes. Because the cooldown stays at or below zero,
        // the next cycle tries again.
        if (conversations.Count > 0)
        {
            this.activeConversation = conversations[UnityEngine.Random.Range(0, conversations.Count)];
            if (!this.InVillainMode())
            {
                // The lists updated are chosen by the current mode, not by which list was passed
                // in.
                this.AddActiveConversation(this.activeGoodConversations, this.disallowedGoodConversations);
            }
            else
            {
                this.AddActiveConversation(this.activeEvilConversations, this.disallowedEvilConversations);
            }
        }
    }

    public void AddActiveConversation(List<Conversation> activeConversations, List<Conversation> disallowedConversations)
    {
        // Keeps at most five conversations resting. With five already resting, the oldest returns
        // to the active list before the new one is added, so after a sixth conversation plays, the
        // first becomes eligible again.
        if (disallowedConversations.Count > 4)
        {
            activeConversations.Add(disallowedConversations[0]);
            disallowedConversations.RemoveAt(0);
        }
        activeConversations.Remove(this.activeConversation);
        disallowedConversations.Add(this.activeConversation);
    }

    public void UpdateConversation()
    {
        if (this.activeConversation != null)
        {
            if (this.conversationProgress < this.activeConversation.GetConversationLength())
            {
                this.ProgressConversation();
            }
            else
            {
                this.FinishConversation();
            }
        }
    }

    private void ProgressConversation()
    {
        // Text moves 40 units per entity slot, to the left normally and to the right in villain
        // mode.
        float xOffset = -40f;
        if (this.InVillainMode())
        {
            xOffset = 40f;
        }
        if (this.GetEntityManager().FindActivePlayerEntityByID(this.activeConversation.GetSpeaker(this.conversationProgress)) == null)
        {
            // A speaker that is not present puts the text at x 100 normally, or at x -100 in
            // villain mode.
            this.mainTextHolder.anchoredPosition = new Vector3(xOffset * -2.5f, 150f, 0f);
        }
        else
        {
            int entityNumber = this.GetEntityManager().FindActivePlayerEntityByID(this.activeConversation.GetSpeaker(this.conversationProgress)).GetEntityNumber() - 1;
            // Heights repeat in groups of three: entity numbers 1, 2 and 3 give y 150, 50 and -50.
            // Entity number 5 in normal mode gives x -160 and y 50.
            int y = entityNumber % 3;
            y = 150 - y * 100;
            this.mainTextHolder.anchoredPosition = new Vector3(entityNumber * xOffset, y, 0f);
        }
        this.mainText.text = this.activeConversation.GetText(this.conversationProgress);
    }

    public void FinishConversation()
    {
        this.mainText.text = string.Empty;
        if (this.activeConversation != null)
        {
            this.activeConversation.CompleteConversation();
        }
        this.activeConversation = null;
        this.conversationProgress = 0;
        // Int Random.Range excludes the top value, so the cooldown is 3 to 6 cycles, about 12 to
        // 24 seconds.
        this.mainConversationCooldown = UnityEngine.Random.Range(3, 7);
        base.StopAllCoroutines();
        if (this.waitingForUnlock)
        {
            base.StartCoroutine("UnlockConversation");
        }
        base.StartCoroutine(this.UpdateConversationIEnumerator());
    }

    private void CheckForNewMainConversation()
    {
        // The cooldown counts down on every cycle, even away from the main location.
        this.mainConversationCooldown = this.mainConversationCooldown - 1;
        if (!this.IsMainLocation())
        {
            return;
        }
        if (this.activeConversation == null)
        {
            if (!this.waitingForUnlock && this.mainConversationCooldown <= 0)
            {
                this.StartNewMainConversation();
            }
        }
        else
        {
            // Lines advance only at the main location. Elsewhere, the same line is shown again
            // each cycle.
            this.conversationProgress = this.conversationProgress + 1;
        }
    }
}
