/*
 * Fades a renderer out by lowering its material's _DissolvePower each frame while Dissolve is set,
 * using the shader, pattern and color from GameManager when it has them.
 */
using UnityEngine;

public class DissolveBody : MonoBehaviour
{
    public bool Dissolve;
    public Shader dissolveShader;

    public Texture2D dissolvePattern;

    public Color dissolveEmissionColor;

    public float dissolveSpeed = 0.1f;

    private float sliceAmount;

    void OnEnable ()
    {
        if ( Singleton<GameManager>.Instance.DissolveShader )
            dissolveShader = Singleton<GameManager>.Instance.DissolveShader;

        if ( Singleton<GameManager>.Instance.DissolvePattern )
            dissolvePattern = Singleton<GameManager>.Instance.DissolvePattern;

        dissolveEmissionColor = Singleton<GameManager>.Instance.DissolveEmissionColor;
    }

    void Despawn ()
    {
    }

    void Update ()
    {
        if ( Dissolve )
        {
            // sliceAmount only falls; with sin(0.9) near 0.783, power drops below 0.2 once it
            // passes about -0.575, roughly 5.7 seconds at the default speed of 0.1.
            sliceAmount -= Time.deltaTime * dissolveSpeed;

            transform.GetComponent <Renderer> ().material.SetFloat ("_DissolvePower", 0.65f + Mathf.Sin (0.9f) * sliceAmount);

            if ( GetComponent <Renderer> ().material.GetFloat ("_DissolvePower") < 0.2f )
            {
                Dissolve = false;
                Despawn ();
            }
        }
    }

}
