/*
 * Describes one scripted exchange: its speakers, their matching lines and the earlier
 * conversations it depends on. It can start only when every speaker is present and unlocked and
 * every prerequisite is marked finished in save data. Finishing it writes that mark under a key
 * built from its ID.
 */
using UnityEngine;


public enum ConversationID { GoodIntro, GoodUnlock, GoodBoss, EvilIntro, EvilUnlock, EvilBoss }

public class Conversation : GameClass
{
    public ConversationID conversationID;
    public EntityID[] speakers;
    public string[] speech;
    public Conversation[] requiredConversations;

    public bool CanStartConversation()
    {
        if (this.speakers.Length <= 0)
        {
            return false;
        }
        for (int i = 0; i < this.speakers.Length; i++)
        {
            if (this.GetEntityManager().FindActivePlayerEntityByID(this.speakers[i]) == null)
            {
                return false;
            }
            if (!this.GetEntityManager().FindActivePlayerEntityByID(this.speakers[i]).IsUnlocked())
            {
                return false;
            }
        }
        return this.HadRequiredConversations();
    }

    public void CompleteConversation()
    {
        this.GetSaveManager().SaveData(string.Concat("Conversation", this.conversationID), 1);
    }

    public int GetConversationLength()
    {
        return this.speech.Length;
    }

    /// <summary>
    /// Callers bound progress by the speech length alone, so speakers needs at least as many
    /// entries as speech.
    /// </summary>
    public EntityID GetSpeaker(int progress)
    {
        return this.speakers[progress];
    }

    public string GetText(int progress)
    {
        return this.speech[progress];
    }

    public bool HadRequiredConversations()
    {
        if (this.requiredConversations.Length > 0)
        {
            for (int i = 0; i < this.requiredConversations.Length; i++)
            {
                if (!this.requiredConversations[i].HasConversationBeenCompleted())
                {
                    return false;
                }
            }
        }
        return true;
    }

    public bool HasConversationBeenCompleted()
    {
        // Only a stored 1 counts as done, and CompleteConversation writes exactly that value.
        if (this.GetSaveManager().GetSaveData(string.Concat("Conversation", this.conversationID)) == 1)
        {
            return true;
        }
        return false;
    }
}
