using UnityEngine;
using Xunit;

public class SceneTests
{
    public SceneTests()
    {
        Engine.Clear();
    }

    private static CameraEffect CreateCamera(out SanityController aSanity)
    {
        GameObject camera = new GameObject("Camera");
        camera.SetActive(false);
        CameraEffect effect = camera.AddComponent<CameraEffect>();
        effect.intensity = 0.9f;
        aSanity = camera.AddComponent<SanityController>();
        Engine.SetField(aSanity, "m_CameraEffect", effect);
        camera.SetActive(true);
        return effect;
    }

    [Fact]
    public void SanityMovesTheEffectTowardItsTargetsOverFrames()
    {
        CameraEffect effect = CreateCamera(out _);
        // The 0.9 set on the effect is gone once the controller wakes.
        Assert.Equal(0, effect.intensity);
        Engine.RunFrame(1f);
        Assert.Equal(2f, effect.rotationSpeed, 5);
        SanityController.SetIntensity(0.5f);
        Engine.RunFrame(0.1f);

        Assert.Equal(0.15f, effect.intensity, 5);
        Assert.Equal(9, effect.period, 5);
        Assert.Equal(20f / 9, effect.rotationSpeed, 5);
        // The period falls by 1.5 over these two 0.1 s frames.
        Engine.RunFrame(0.1f);
        Engine.RunFrame(0.1f);
        Assert.Equal(7.5f, effect.period, 5);
    }

    [Fact]
    public void SecondSanityControllerDestroysItselfAndLeavesTheFirstAlone()
    {
        CreateCamera(out SanityController first);
        CameraEffect secondEffect = CreateCamera(out SanityController second);

        // Object == treats a destroyed object as null, which Assert.Null, checking only the
        // reference, would not.
        Assert.True(second == null);
        // Unlike the first effect, the second keeps its 0.9, so the self-destroyed duplicate
        // changed nothing on it.
        Assert.Equal(0.9f, secondEffect.intensity);
        Assert.Same(first, SanityController.Inst);
    }

    [Fact]
    public void AxesTurnAndMoveTheCharacter()
    {
        GameObject character = new GameObject("Character");
        character.AddComponent<CharacterController>();
        ThirdPersonCharacterController controller = character.AddComponent<ThirdPersonCharacterController>();
        controller.rotationSpeed = 90;
        controller.speed = 2;
        Input.SetAxis("Horizontal", 1);
        Input.SetAxis("Vertical", 1);
        Engine.RunFrame(1);

        // Over a 1 s frame, Horizontal 1 at 90 degrees per second turns the character 90 degrees
        // about y, and Vertical 1 at speed 2 moves it 2 along x rather than z, so the move follows
        // the forward direction after this frame's turn.
        Assert.Equal(90, character.transform.rotation.eulerAngles.y, 3);
        Assert.Equal(2, character.transform.position.x, 4);
        Assert.Equal(0, character.transform.position.z, 4);
    }

    [Fact]
    public void NodeIndexIsFoundByReference()
    {
        CNodes nodes = new GameObject("Nodes").AddComponent<CNodes>();
        nodes.nodes.Add(new CNodes.Node());
        nodes.nodes.Add(new CNodes.Node());

        Assert.Equal(1, nodes.GetNodeIndex(nodes.nodes[1]));
        // A new node with the same default contents is not found, because the lookup compares
        // references.
        Assert.Equal(-1, nodes.GetNodeIndex(new CNodes.Node()));
    }

    [Fact]
    public void ChainOfThreeNodesLinksAndUnlinks()
    {
        CObjectNode first = new GameObject("First").AddComponent<CObjectNode>();
        CObjectNode middle = new GameObject("Middle").AddComponent<CObjectNode>();
        CObjectNode last = new GameObject("Last").AddComponent<CObjectNode>();
        middle.transform.position = new Vector3(1, 2, 3);
        first.SetNext(middle);
        last.SetPrevious(middle);

        Assert.Same(first, last.GetFirstNode());
        Assert.Same(last, first.GetLastNode());
        // SetNext also set middle's Previous, so a link made from one side shows on both.
        Assert.Same(first, middle.Previous);
        Assert.Equal(new Vector3(1, 2, 3), middle.GetPos());
        Assert.Equal(Quaternion.identity, middle.GetRotation());

        first.UnlinkNext();
        last.UnlinkPrevious();
        Assert.True(middle.Previous == null && middle.Next == null && first.Next == null);
        // With its only link removed, last is its own first node.
        Assert.Same(last, last.GetFirstNode());
    }

    [Fact]
    public void LinkedNodeDrawsItselfAndItsLinks()
    {
        CObjectNode first = new GameObject("First").AddComponent<CObjectNode>();
        CObjectNode second = new GameObject("Second").AddComponent<CObjectNode>();
        second.transform.position = new Vector3(0, 0, 2);
        first.SetNext(second);
        first.OnDrawGizmos();
        second.OnDrawGizmos();

        GizmoDraw[] draws = Gizmos.draws.ToArray();
        // The first node, linked forward, draws a line to the second that the second node, with no
        // next link, does not draw.
        Assert.Equal(new[] { "Sphere", "WireSphere", "Line", "Cube", "Sphere", "WireSphere", "Cube" }, System.Array.ConvertAll(draws, d => d.Shape));
        Assert.Equal(new GizmoDraw("Line", Color.white, Matrix4x4.identity, Vector3.zero, new Vector3(0, 0, 2)), draws[2]);
        Assert.Equal(Color.blue, draws[3].Color);
        // MultiplyPoint of the origin gives each cube matrix's translation: 0.2 and 1.8 along z on
        // the 2-long link.
        Assert.Equal(0.2f, draws[3].Matrix.MultiplyPoint(Vector3.zero).z, 5);
        Assert.Equal(1.8f, draws[6].Matrix.MultiplyPoint(Vector3.zero).z, 5);
        // Drawing leaves Gizmos.matrix back at identity.
        Assert.Equal(Matrix4x4.identity, Gizmos.matrix);
    }

    [Fact]
    public void SchemeDefaultsToNoAutomaticAssignment()
    {
        CSchemeDemo scheme = ScriptableObject.CreateInstance<CSchemeDemo>();
        scheme.automaticAssign = true;
        scheme.jump.keys = new[] { KeyCode.Space };
        // SetDefaults overwrites both values set just before.
        scheme.SetDefaults();

        Assert.False(scheme.automaticAssign);
        Assert.Equal("NONE", scheme.defaultController);
    }
}
