/*
 * Tracks the names of the perks the player holds and drives gaining and losing them.
 * InitPerkSystem must run first, because it loads every perk's gain trigger and indexes perks by
 * their gain keys. CheckKeyPerk queues each perk whose key fired and whose chance roll passes,
 * gains the queued perks, then rolls the lose triggers of every held perk. Gaining and losing
 * drain their queues recursively: each GainPerk pulls the next perk to gain, and each LosePerk
 * pulls the next perk to lose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PlayerPerks : GJSerializableObject
{
    [SerializeField]
    private List<String> _player_perks = new List<string>(); //Current player perks
    private Dictionary<string, List<PerkData>> perks_by_starting_key = new Dictionary<string, List<PerkData>>(); //dictionary that contains all starting perks keywords
    private List<PerkData> _perk_ready_to_gain = new List<PerkData>(); //list that containt perks that ready to be gained
    private List<PerkData> _perk_ready_to_lose = new List<PerkData>(); //list that containt perks that ready to be losed



    //Go trough each perk wait what trigger starting node(Add quest)
    public void CheckKeyPerk(string key)
    {
        Debug.Log("Check quest key = " + key);
        // A key with no indexed perk stops here, so neither the gain queue nor the lose check runs
        // for it.
        if (!perks_by_starting_key.ContainsKey(key))
        {
            return;
        }
        List<PerkData> perks_to_check = perks_by_starting_key[key];
        if (perks_to_check != null)
        {
            foreach (PerkData pd in perks_to_check)
            {
                // Each check is a random roll, so the same key can queue a perk on one call and
                // not on the next.
                if (pd.IsReadyToBeGained())
                {
                    _perk_ready_to_gain.Add(pd);
                }
              
            }
        }


        GainNextPerk();

        CheckPerksState();
        

    }
    //Does player have perk
    public bool HasPerk(string perk_name)
    {
        return _player_perks.Contains(perk_name);
    }

    //Give player perk
    public void GainPerk(String perk_name)
    {
           GainPerk(GetPerk(perk_name));
    }


    //Give player perk
    public void GainPerk(PerkData perk)
    {
        if (perk == null) return;
        // A perk that is already held is skipped, but the gain queue still advances below.
        if (!_player_perks.Contains(perk.name))
        {

           if (perk.buff_len_days > 0)
            {
                MainGame.save.ch.GainPerkBuff(perk);
            }

            _player_perks.Add(perk.name);

            //Start perk scripts and effects
            perk.InitPerkloseTriggers();
            perk.StartGainScripts();
            perk.ProcessPerkVarChanges(MainGame.save.ch);
        }
       
        // GainPerk and GainNextPerk call each other until the gain queue is empty, taking perks
        // first in, first out.
        GainNextPerk();


    }

    /// <summary>
    /// Unlike GainPerk, this adds the name without a duplicate check and runs no buff or scripts;
    /// it only applies the modificators to the given character.
    /// </summary>
    public void GainPerkForNPC(PerkData perk,CharacterBase c)
    {
        _player_perks.Add(perk.name);

        perk.ProcessPerkVarChanges(c);
    }

    public void RemovePerkForNPC(PerkData perk, CharacterBase c)
    {
        _player_perks.Remove(perk.name);

        perk.ProcessPerkVarChanges(c,true);
    }

    //Remove player perk
    public bool LosePerk(PerkData perk)
    {
        if (perk == null) return false;
        bool other_perk_lost = false;
        if (_player_perks.Contains(perk.name))
        {
            //Remove perk and remove modificators

            _player_perks.Remove(perk.name);
            perk.StartLoseScript();

            other_perk_lost = true;
        }


      // LoseNextPerk is evaluated first so the rest of the lose queue is always drained. The
      // result is true if this perk or any later one was removed.
      other_perk_lost = LoseNextPerk() || other_perk_lost;

        return other_perk_lost;
    }

    private void GainNextPerk()
    {
        if (_perk_ready_to_gain.Count == 0) 
            return;

        PerkData t=_perk_ready_to_gain[0];
        _perk_ready_to_gain.RemoveAt(0);
        GainPerk(t);
    }
   
    public static PerkData GetPerk(int id)
    {
        return GameBalance.me.GetData<PerkData>(id);
    }

    public PerkData GetPerk(string name)
    {
        return GameBalance.me.GetData<PerkData>(name);
    }

    public void CheckPerksState()
    {
     
        // Every held perk rolls its lose trigger once per call. Perks are only queued here and
        // removed afterwards by LoseNextPerk, so the list does not change during the loop.
        for (int i = 0; i < _player_perks.Count; i++)
        {
            PerkData pd = GetPerk(_player_perks[i]);

            if (pd.IsReadyToBeLost())
            {
                _perk_ready_to_lose.Add(pd);
            }
           
        }

        LoseNextPerk();
       
    }

    public bool LoseNextPerk()
    {
        if (_perk_ready_to_lose.Count == 0)
        {
            return false;
        }
        // Losing takes perks from the end of the queue, last in, first out, unlike gaining.
        PerkData t=_perk_ready_to_lose.Last();
        _perk_ready_to_lose.RemoveAt(_perk_ready_to_lose.Count -1);
        return LosePerk(t);
    }

    public void InitPerkSystem()
    {
        foreach (PerkData pd in GameBalance.me.perks_data)
        {
            pd.InitPerkGainTriggers();
            
        }


        FillPerksCheckDic();
    }

    private void FillPerksCheckDic()
    {
        perks_by_starting_key.Clear();
        foreach (PerkData pd in GameBalance.me.perks_data)
        {

            // A perk with several gain keys is listed under each of them; a key repeated in one
            // perk's gain_key adds that perk twice under it.
            foreach (string key in pd.gain_key)
            {
                if (!perks_by_starting_key.ContainsKey(key))
                {
                    perks_by_starting_key.Add(key, new List<PerkData>());
                }

                perks_by_starting_key[key].Add(pd);
            }
        }
    }

    public List<PerkData> list
    {
        get
        {
            // Builds a new list on every read, resolving each held name through the balance data.
            List<PerkData> perks = new List<PerkData>();
            foreach (string s in _player_perks)
            {
                perks.Add(GameBalance.me.GetData<PerkData>(s));
            }

            return perks;
        }
    }
} 
