/*
 * Changes material values on renderers when a MaterialPropertySet message arrives with a target
 * id, applying each matching entry's configured name and value according to its propertyType.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TraitPropAnimEventActionMaterialProperty : MonoBehaviour
{ 
    public enum PropertyTypes
    {
        Bool,
        Float,
        Vector,
        Color,
        /// <summary>
        /// Unity serializes enum fields by integer value, so these explicit values decide which
        /// stored number maps to each member; changing them would remap entries already saved in
        /// scenes or prefabs.
        /// </summary>
        TextureOffset = 0x09,
        ShaderKeyword = 0x0A
    }

    [Serializable]
    public class Target
    {
        public string id;
        public Renderer target;

        public string propertyName;
        public PropertyTypes propertyType;
        public bool boolValue;
        public float floatValue;
        public Vector4 vectorValue;
        public Color colorValue;
    }

    public List<Target> materialProperties;

    void MaterialPropertySet(string id)
    {
        for (int i=0; i<materialProperties.Count; i++)
        {
            var prop = materialProperties[i];
            if (prop.id == id)
            {
                // Renderer.material gives the renderer its own material instance, so these writes
                // affect only this renderer, not others sharing the asset.
                switch (prop.propertyType)
                {
                    case PropertyTypes.Bool:
                        // Bool values are stored as a float, 1 for true and 0 for false.
                        prop.target.material.SetFloat(prop.propertyName, (prop.boolValue ? 1 : 0));
                        break;
                    case PropertyTypes.Float:
                        prop.target.material.SetFloat(prop.propertyName, prop.floatValue);
                        break;
                    case PropertyTypes.Vector:
                        prop.target.material.SetVector(prop.propertyName, prop.vectorValue);
                        break;
                    case PropertyTypes.Color:
                        prop.target.material.SetColor(prop.propertyName, prop.colorValue);
                        break;
                    case PropertyTypes.ShaderKeyword:
                        if (prop.boolValue)
                            prop.target.material.EnableKeyword(prop.propertyName);
                        else
                            prop.target.material.DisableKeyword(prop.propertyName);
                        break;
                    case PropertyTypes.TextureOffset:
                        // Only the x and y of vectorValue reach the texture offset, through the
                        // Vector4 to Vector2 conversion.
                        prop.target.material.SetTextureOffset(prop.propertyName, prop.vectorValue);
                        break;
                }
            }
        }
    }
}
