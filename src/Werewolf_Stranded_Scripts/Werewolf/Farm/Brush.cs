using System.Collections.Generic;
using UnityEngine;
using Werewolf.Farm.Components;
using Werewolf.Farm.UI;

namespace Werewolf.Farm
{
    /// <summary>
    /// The chosen tool; stands on the pointed block with its previews.
    /// </summary>
    public class Brush : MonoBehaviour
    {
        public PaintBase Tool;
        public List<GameObject> childrens = new List<GameObject>();

        void Update()
        {
            if (Mouse.Block != null)
            {
                transform.position = Mouse.Block.transform.position;
            }
        }

        public static void Set(PaintBase tool)
        {
            var brush = FindObjectOfType<Brush>();
            if (brush.Tool != null)
            {
                brush.Tool.OnDeselect();
            }
            brush.childrens.Clear();
            brush.Tool = tool;
            tool.OnSelect();
        }

        /// <summary>
        /// A map click: unless the pointer is over the tool panel, the tool paints when its
        /// requirements hold, and its cost is taken.
        /// </summary>
        public void Paint()
        {
            if (Tool == null || MobileControls.instance.mouseOver || !Tool.CheckRequirements())
            {
                return;
            }
            Money.Value -= Tool.Cost;
            Tool.Perform();
        }

        public static bool IsCollidingWith<T>() where T : Component
        {
            foreach (var other in FindObjectsOfType<T>())
            {
                if (Mouse.IsOnBlock(other))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
