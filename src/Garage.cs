/*
 * Drives the garage's two swatch blocks, paint colors and body mods, and applies the picked skin
 * to the player's car. The static currentBlock chooses which block receives navigation and
 * confirm. The static confirmedColor and confirmedMod hold the indices last applied to the car.
 */
using UnityEngine;

public class Garage : MonoBehaviour {

    internal static int confirmedColor;
    internal static int confirmedMod;
    internal static int currentBlock = 0;

    private PaintPalette paintPalette;
    private ModsPalette modsPalette;

    public Garage()
    {
    }

    // Use this for initialization
    void Start () {
        init();
    }

    private void init () {
        // paintPalette doubles as the done flag, so repeat calls to init skip the lookups.
        if (paintPalette == null)
        {
            paintPalette = GetComponentInChildren<PaintPalette>();
            modsPalette = GetComponentInChildren<ModsPalette>();
        }
    }

    internal void navigate(int dir)
    {
        if (currentBlock == 0)
        {
            // A true result from the palette's navigate hands focus to the other block, which is
            // entered with select(-1).
            if (paintPalette.navigate(dir))
            {
                paintPalette.deselect();
                modsPalette.select(-1);
            }
        }
        else
        {
            if (modsPalette.navigate(dir))
            {
                modsPalette.deselect();
                paintPalette.select(-1);
            }
        }
    }

    internal void updateUnlocks()
    {
        paintPalette.updateUnlocks();
        modsPalette.updateUnlocks();
    }

    internal void setSkin(int c, int m)
    {
        // init runs here because this can be called before Start has run.
        init();
        paintPalette.select(c);
        modsPalette.select(m);
        // Applies swatch c and mod m to the car and records both as confirmed.
        Globals.playerCar.bodyMods.setColor(paintPalette.colors[c]);
        Globals.playerCar.bodyMods.setMod(m);
        confirmedColor = c;
        confirmedMod = m;
    }

    internal void keyMode()
    {
    }

    internal void mouseMode()
    {
        paintPalette.deselect();
        modsPalette.deselect();
    }

    internal void confirm()
    {
        if (currentBlock == 0)
        {
            // Applies only what the active block has selected. If nothing is selected, the car
            // stays as it was.
            if (PaintSwatchItem.selItem != null)
            {
                Globals.playerCar.bodyMods.setColor(PaintSwatchItem.selItem.color);
                confirmedColor = PaintSwatchItem.selItem.index;
            }
        }
        if (currentBlock == 1)
        {
            if (ModSwatchItem.selItem != null)
            {
                Globals.playerCar.bodyMods.setMod(ModSwatchItem.selItem.index);
                confirmedMod = ModSwatchItem.selItem.index;
            }
        }
    }
}
