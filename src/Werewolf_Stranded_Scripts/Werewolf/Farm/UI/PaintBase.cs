/*
 * Common base for farm tools. Clicking one plays a sound and selects it through Brush.Set, and
 * CheckRequirements allows use only when both money and the tool's own Requirements allow it.
 * Subclasses supply Requirements and may override Perform, Cost and the OnSelect and OnDeselect
 * hooks. Tooltip builds localized text from Name, Description and Cost.
 */
using System;
using UnityEngine;
using Werewolf.Farm.Components;
using Werewolf.Farm.Mixins;
using Werewolf.Farm.Services;
using Wugner.Localize;
using UnityEngine.EventSystems;
using System.Text;
using UnityEngine.UI;

namespace Werewolf.Farm.UI
{
    public abstract class PaintBase : Entity, IPointerClickHandler, ITooltip
    {
        SoundPlayer soundPlayer;

        public abstract int Cost { get; }

        [Range(0, 100)]
        public int Volume = 100;

        public string Name;
        public string Description;

        public Sprite Icon { get; private set; }

        public AudioClip Sound;

        private void Awake()
        {
            // Needs an Image on the same object, whose sprite becomes Icon. Each tool adds its own
            // AudioSource here for its click sound.
            soundPlayer = new SoundPlayer(gameObject.AddComponent<AudioSource>());
            Icon = GetComponent<Image>().sprite;
        }

        public abstract bool Requirements();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            soundPlayer.Play(Resources.Load<AudioClip>("Sounds/Click"), 1f);
            Brush.Set(this);
        }

        public virtual void Perform() { }

        public bool CheckRequirements()
        {
            // Short-circuits: with Cost 50 and Money 30, Requirements is never called and the
            // result is false.
            return Money.Value >= Cost && Requirements();
        }


        public virtual void OnSelect() { }
        public virtual void OnDeselect(){}
        
        public virtual string Tooltip()
        {
            return Mixin.Tap(new StringBuilder(), x =>
            {
                // A zero cost leaves out the cost line. With Cost 25, the tooltip is the name,
                // then the localized cost word and 25, then the description, on three lines.
                if(Cost == 0)
                {
                    x.Append(Localization.GetEntry(Name).Content + "\n");
                    x.Append(Localization.GetEntry(Description).Content);
                }
                else
                {
                    x.Append(Localization.GetEntry(Name).Content + "\n");
                    x.Append(Localization.GetEntry("cost").Content + " " + Cost + "\n");
                    x.Append(Localization.GetEntry(Description).Content);
                }
            }).ToString();

        }
    }
}
