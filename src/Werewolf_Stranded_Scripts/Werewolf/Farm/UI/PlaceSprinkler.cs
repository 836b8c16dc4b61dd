/*
 * Sprinkler tool. While selected, it attaches a non-working preview sprinkler to the brush and
 * shows sprinkler radii; on deselect, it hides the radii and destroys the preview. Perform places
 * a fresh copy on the block under the mouse.
 */
using Werewolf.Farm.Components;
using System.Linq;
using UnityEngine;

namespace Werewolf.Farm.UI
{
    public class PlaceSprinkler : Paint<Block>
    {
        public int cost;
        public override int Cost
        {
            get
            {
                return cost;
            }
        }

        public Sprinkler Object;
        public Sprinkler preview;

        void Start()
        {
            FindObjectsOfType<Sprinkler>().ToList().ForEach(x => x.ShowRadius(false));
        }

        public override void Perform()
        {
            var sprinkler = Instantiate(Object);
            sprinkler.UpdateSprinklerRadius();
            sprinkler.PlaceOn(Mouse.Block);
        }

        public override bool Requirements()
        {
            // && binds tighter than ||. A block without a sprinkler qualifies if it is Plowed
            // Dirt, or if it is plowable and named neither Grass nor Dirt.
            return !Mouse.Block.HasSprinkler && (Mouse.Block.Name != "Grass" && Mouse.Block.Name != "Dirt" && Mouse.Block.IsPlowable || Mouse.Block.Name == "Plowed Dirt");
        }

        public override void OnSelect()
        {
            var brush = FindObjectOfType<Brush>();
            preview = Instantiate(Object, Vector3.zero, Quaternion.identity);
            // Raised 0.55 above the brush and parented to it, so the preview follows the brush.
            preview.transform.position = brush.transform.position + new Vector3(0f, 0.55f, 0f);
            preview.transform.SetParent(brush.transform);
            brush.childrens.Add(preview.gameObject);
            preview.UpdateSprinklerRadius();
            preview.StopSprinkler();
            preview.enabled = false;
            FindObjectsOfType<Sprinkler>().ToList().ForEach(x => x.ShowRadius(true));
        }
        public override void OnDeselect()
        {
            FindObjectsOfType<Sprinkler>().ToList().ForEach(x => x.ShowRadius(false));
            Destroy(preview.gameObject);
        }
    }
}
