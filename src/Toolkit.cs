using UnityEngine;

public class Toolkit : MonoBehaviour {
    /// <summary>
    /// Finds the first renderer among root's direct children. Root is not examined.
    /// </summary>
	public static Renderer FindRenderer(Transform root) {
        foreach(Transform child in root) {
            if(child.renderer != null)
                return child.renderer;
        }
            return null;
    }

    /// <summary>
    /// Set Color of root renderer and its children recursively..
    /// </summary>
    /// <param name="root">Root.</param>
    /// <param name="propertyName">Property name.</param>
    /// <param name="color">Color.</param>
	public static void SetColorRecursively(Transform root, string propertyName, Color color) {
        if (root.renderer != null)
            foreach (Material mat in root.renderer.materials) {
                mat.SetColor(propertyName, color);
            }
        foreach(Transform child in root){
            SetColorRecursively(child, propertyName, color);
        }

        
	}

    public static void ChangeLayerRecursively(Transform root, int layer){
        if(root.gameObject.layer > 7) // assume user/reserved layers
            root.gameObject.layer = layer;

        foreach(Transform child in root)
            ChangeLayerRecursively(child, layer);
    }
}
