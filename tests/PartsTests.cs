/*
 * Builds small scenes by hand, without loading a level, and checks single scripts: localization of
 * textures, texts and objects, the colouring of doors and levers, a handful of small parts, and
 * the hand range test. Each test adds scripts with AddComponent, sets their public fields, then
 * plays frames or seconds before reading results. Fresh materials and textures let most checks
 * compare by reference.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 18, 19, 21 and 22: localization, doors and levers, the small parts and hand range.</summary>
public class PartsTests : EngineTest
{
    /// <summary>
    /// Three new materials on each call, so Assert.Same, or array equality that compares engine
    /// objects by reference, can tell the entries apart.
    /// </summary>
    private static Material[] Materials() { return Enumerable.Range(0, 3).Select(i => new Material()).ToArray(); }

    [Fact]
    public void LocalizationSetsTextureTextAndObjectForTheLanguage()
    {
        // Language 1 selects the second entry of each array: textures[1] on material 1, the second
        // text and objects[1].
        LocalizationScript.LANGUAGE = 1;
        GameObject sign = new GameObject("Sign");
        MeshRenderer renderer = sign.AddComponent<MeshRenderer>();
        renderer.materials = Materials();
        LocalizationScript texture = sign.AddComponent<LocalizationScript>();
        texture.type = LocalizationScript.ElementType.Texture;
        texture.materialIndex = 1;
        texture.textures = new Texture[] { new Texture2D(), new Texture2D() };
        TextMesh label = new GameObject("Label").AddComponent<TextMesh>();
        // The texts hold a backslash followed by n; the shown text turns it into a line break and
        // drops the space after it, so the second text ends up as Los, a newline, jetzt.
        label.gameObject.AddComponent<LocalizationScript>().texts = new[] { "Start\\n now", "Los\\n jetzt" };
        GameObject choice = new GameObject("Choice");
        LocalizationScript objects = choice.AddComponent<LocalizationScript>();
        objects.type = LocalizationScript.ElementType.GameObject;
        objects.objects = ExampleLevel.Children(choice, "Language_", 2);
        Engine.PlayFrames(1);
        // materials returns a copy of the array, but its entries are the renderer's own materials,
        // so Same can check the texture.
        Assert.Same(texture.textures[1], renderer.materials[1].mainTexture);
        Assert.Equal("Los\njetzt", label.text);
        Assert.False(objects.objects[0].activeSelf);
        Assert.True(objects.objects[1].activeSelf);
    }

    /// <summary>
    /// Builds one door or lever carrying every part either kind may use, each on its own child,
    /// with fresh material sets so each expected material can be told apart.
    /// </summary>
    private static DoorSetUpScript Door(bool isDoor, int leverColor)
    {
        GameObject gameObject = new GameObject(isDoor ? "Door" : "Lever");
        DoorSetUpScript door = gameObject.AddComponent<DoorSetUpScript>();
        door.door = isDoor;
        door.interactScript = gameObject.AddComponent<InteractionObjectScript>();
        door.interactScript.leverColor = leverColor;
        door.rahmen = ExampleLevel.Child<MeshRenderer>(gameObject, "Rahmen");
        door.doorLeft = ExampleLevel.Child<MeshRenderer>(gameObject, "DoorLeft");
        door.doorRight = ExampleLevel.Child<MeshRenderer>(gameObject, "DoorRight");
        door.lampsOn = ExampleLevel.Child<MeshRenderer>(gameObject, "Lamps");
        door.leverBase = ExampleLevel.Child<MeshRenderer>(gameObject, "LeverBase");
        door.leverBase.materials = Materials();
        door.lever = ExampleLevel.Child<MeshRenderer>(gameObject, "LeverHandle");
        door.lever.materials = Materials();
        door.leverParticles = ExampleLevel.Child<ParticleSystem>(gameObject, "Particles");
        door.darkMaterials = Materials();
        door.metalMaterials = Materials();
        door.glassMaterials = Materials();
        door.lightMaterials = Materials();
        door.stripeMaterials = Materials();
        door.interactionLight = ExampleLevel.Child<Light>(gameObject, "Light");
        door.interactionLight.gameObject.AddComponent<Animator>();
        door.mainColors = new[] { Color.red, Color.green, Color.white };
        return door;
    }

    [Fact]
    public void DoorsAndLeversTakeTheirInteractionColour()
    {
        DoorSetUpScript door = Door(true, 0), lever = Door(false, 2);
        Engine.PlayFrames(1);
        Assert.Same(door.darkMaterials[0], door.rahmen.material);
        Assert.Same(door.metalMaterials[0], door.doorRight.material);
        Assert.Same(door.glassMaterials[0], door.lampsOn.materials[0]);
        Assert.False(door.lampsOn.enabled);
        // The door's leverColor 0 gives its light mainColors[0], red, while the lever's leverColor
        // 2 shows up as index 1 of each material set and as green, mainColors[1].
        Assert.Equal(Color.red, door.interactionLight.color);
        Assert.True(door.interactionLight.enabled);
        Assert.Equal(new[] { lever.lightMaterials[1], lever.stripeMaterials[1], lever.darkMaterials[1] }, lever.leverBase.materials);
        Assert.Same(lever.lightMaterials[1], lever.lever.materials[1]);
        Assert.Equal(Color.green, lever.leverParticles.startColor);
        // setSelected drives the Animator bool selected on the light's object, and
        // setLightEnabled(false) deactivates that object.
        door.setSelected(true);
        Assert.True(door.interactionLight.GetComponent<Animator>().GetBool("selected"));
        door.setLightEnabled(false);
        Assert.False(door.interactionLight.gameObject.activeSelf);
    }

    [Fact]
    public void SmallPartsCycleMoveHideTurnAndCount()
    {
        Material screen = new Material();
        MaterialChanger changer = new GameObject("Changer").AddComponent<MaterialChanger>();
        changer.material = screen;
        changer.textures = new Texture[] { new Texture2D(), new Texture2D(), new Texture2D() };
        // A second MaterialChanger already reports enabled false right after AddComponent.
        Assert.False(new GameObject("Second").AddComponent<MaterialChanger>().enabled);

        GameObject box = new GameObject("Box");
        // The box starts at y 1.23 with velocity (1, -3, 0) and its FallingBoxScript on a child;
        // one frame later it stands at y 1.75 with no x velocity.
        box.AddComponent<Rigidbody>().velocity = new Vector3(1, -3, 0);
        box.transform.position = new Vector3(2, 1.23f, 0);
        ExampleLevel.Child<FallingBoxScript>(box, "Falling");

        GameObject oculusOnly = new GameObject("OculusOnly"), withoutCables = new GameObject("WithoutCables");
        VariantElement oculus = oculusOnly.AddComponent<VariantElement>();
        oculus.considersDevice = true;
        oculus.needsOculus = true;
        withoutCables.AddComponent<VariantElement>().considersCables = true;

        GameObject rotator = new GameObject("Rotator");
        DirectionRotatorScript rotation = rotator.AddComponent<DirectionRotatorScript>();
        GameObject clockwise = ExampleLevel.Child<Transform>(rotator, "Clockwise").gameObject;
        GameObject anticlockwise = ExampleLevel.Child<Transform>(rotator, "Anticlockwise").gameObject;

        RobocounterScript counter = new GameObject("Counter").AddComponent<RobocounterScript>();
        counter.signs = ExampleLevel.Children(counter.gameObject, "Sign_", 3);

        Engine.PlayFrames(1);
        Assert.Equal(1.75f, box.transform.position.y, 3);
        Assert.Equal(0f, box.GetComponent<Rigidbody>().velocity.x);
        // 0.28 seconds on, the screen shows textures[1]; 0.4 seconds after that, textures[0]
        // again.
        Engine.PlaySeconds(0.28f);
        Assert.Same(changer.textures[1], screen.mainTexture);
        Assert.False(oculusOnly.activeSelf);
        Assert.True(withoutCables.activeSelf);
        Assert.True(clockwise.activeSelf && !anticlockwise.activeSelf);
        Assert.True(counter.signs[0].activeSelf);
        rotation.ButtonAction();
        // increase returns the new count and moves the shown sign from 0 to 1; decrease goes from
        // 1 to 0, and a second decrease stays at 0.
        Assert.Equal(1, counter.increase());
        Assert.True(counter.signs[1].activeSelf && !counter.signs[0].activeSelf);
        Assert.Equal(0, counter.decrease());
        Assert.Equal(0, counter.decrease());
        Engine.PlaySeconds(0.4f);
        Assert.Same(changer.textures[0], screen.mainTexture);
        Assert.True(anticlockwise.activeSelf && !clockwise.activeSelf);
    }

    [Fact]
    public void HandIsInRangeWithinReachWhateverTheHeight()
    {
        Transform hand = new GameObject("Hand").transform, lever = new GameObject("Lever").transform;
        // A lever at (5, 10, 0) is in range although it is 10 above the hand, so height is
        // ignored; at (6, 0, 0) it is out, so reach is at least 5 and under 6 units.
        lever.position = new Vector3(5, 10, 0);
        Assert.True(DistanceCalcScript.isHandInRange(hand, lever));
        lever.position = new Vector3(6, 0, 0);
        Assert.False(DistanceCalcScript.isHandInRange(hand, lever));
        // A gap of 9 along z is out of range in either argument order, far from the origin too.
        hand.position = new Vector3(0, 1, 80);
        lever.position = new Vector3(0, 1, 89);
        Assert.False(DistanceCalcScript.isHandInRange(hand, lever));
        Assert.False(DistanceCalcScript.isHandInRange(lever, hand));
    }
}
