/*
 * Colours a door or a lever at Start to match interactScript.leverColor, indexing parallel arrays
 * of materials and colours by the same index. It also controls the highlight light. The static
 * idiotenmodus decides whether that light is shown at all: setSelected drives its Animator's
 * "selected" bool, and setLightEnabled shows or hides its object, both only while the flag is
 * true.
 */
using UnityEngine;

public class DoorSetUpScript : MonoBehaviour {
    public InteractionObjectScript interactScript;

    public Renderer rahmen;
    public Renderer doorLeft;
    public Renderer doorRight;

    public Renderer lampsOn;

    public Material[] darkMaterials;
    public Material[] metalMaterials;
    public Material[] glassMaterials;


    public Renderer leverBase;
    public Renderer lever;
    public ParticleSystem leverParticles;
    public Material[] lightMaterials;
    public Material[] stripeMaterials;
    public Light interactionLight;
    public Color[] mainColors;
    public bool officeInteraction = false;

    public bool door = true;

    public static bool idiotenmodus = true;

    // Use this for initialization
    void Start () {
        interactionLight.enabled = idiotenmodus;
        // leverColor counts from 1; a value of 0 gives -1, which is clamped to 0, so 0 and 1 share
        // the first colour. For example, leverColor 3 uses index 2 in every array.
        int colorIndex = interactScript.leverColor - 1;

        if (colorIndex == -1)
        {
            colorIndex = 0;
        }

        interactionLight.color = this.mainColors[colorIndex];

        if (door) {
            //workaround
            if (colorIndex < 0)
            {
                colorIndex = 6;
            }
            this.rahmen.material = this.darkMaterials[colorIndex];
            this.doorLeft.material = this.metalMaterials[colorIndex];
            this.doorRight.material = this.metalMaterials[colorIndex];

            // Renderer.materials returns a copy of the array, so the edited array has to be
            // assigned back for the change to apply.
            Material[] lamps = this.lampsOn.materials;
            lamps[0] = this.glassMaterials[colorIndex];
            this.lampsOn.materials = lamps;
            lampsOn.enabled = false;
        }
        else {
            // Office interactions keep their own lever materials; only the light colour set above
            // applies to them.
            if (!officeInteraction)
            {
                // The lever base is expected to have light, stripe and dark materials in slots 0,
                // 1 and 2, and the lever its light material in slot 1.
                Material[] baseMaterials = this.leverBase.materials;
                baseMaterials[0] = this.lightMaterials[colorIndex];
                baseMaterials[1] = this.stripeMaterials[colorIndex];
                baseMaterials[2] = this.darkMaterials[colorIndex];
                this.leverBase.materials = baseMaterials;
                Material[] leverMaterials = this.lever.materials;
                leverMaterials[1] = this.lightMaterials[colorIndex];
                this.lever.materials = leverMaterials;
                this.leverParticles.startColor = this.mainColors[colorIndex];
            }
        }
    }

    public void setSelected(bool selected)
    {
        if (idiotenmodus)
        {
            Animator anim = interactionLight.GetComponent<Animator>();
            if (anim)
            {
                anim.SetBool("selected", selected);
            }
        }
        else
        {
            // With the mode off, a selection hides the light instead of animating it.
            interactionLight.enabled = false;
        }
    }

    public void setLightEnabled(bool value)
    {
        if (idiotenmodus)
        {
            interactionLight.gameObject.SetActive(value);
        }
        else
        {
            interactionLight.gameObject.SetActive(false);
        }
    }
}
