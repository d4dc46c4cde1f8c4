// Stand-in for the Uni2D plug-in's sprite component: holds its sorting order and vertex colour.
using UnityEngine;

public class Uni2DSprite : MonoBehaviour
{
    public int SortingOrder;
    public Color VertexColor;
}
