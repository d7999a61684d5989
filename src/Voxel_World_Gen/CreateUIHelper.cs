/*
 * Builds editor controls by instantiating prefabs under the editor's UI parent and filling in
 * their label and value. Callers rely on the prefabs' child order. Input fields have the label at
 * child 0 and the input at child 1. Sliders have the name, the value text and the slider at
 * children 0, 1 and 2.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Voxel_World_Gen
{
    public static class CreateUIHelper
    {
        public static TMP_InputField StringInputField(string varName, string value)
        {
            EditorController editor = EditorController.current;
            Transform field = Object.Instantiate(editor.inputFieldPrefab, editor.UIParent).transform;

            field.GetChild(0).GetComponent<TMP_Text>().text = varName;
            field.GetChild(1).GetComponent<TMP_InputField>().text = value.ToString();

            return field.GetChild(1).GetComponent<TMP_InputField>();
        }

        /// <summary>
        /// Takes a double so that both int and float settings can pass through. The value is shown
        /// with default ToString formatting.
        /// </summary>
        public static TMP_InputField NumberInputField(string varName, double value)
        {
            EditorController editor = EditorController.current;
            Transform field = Object.Instantiate(editor.inputFieldPrefab, editor.UIParent).transform;

            field.GetChild(0).GetComponent<TMP_Text>().text = varName;
            field.GetChild(1).GetComponent<TMP_InputField>().text = value.ToString();

            return field.GetChild(1).GetComponent<TMP_InputField>();
        }

        public static Transform NoiseSlider(string varName, float value)
        {
            EditorController editor = EditorController.current;
            Transform sliderRoot = Object.Instantiate(editor.sliderPrefab, editor.UIParent).transform;

            TMP_Text nameText = sliderRoot.GetChild(0).GetComponent<TMP_Text>();
            TMP_Text valueText = sliderRoot.GetChild(1).GetComponent<TMP_Text>();
            Slider slider = sliderRoot.GetChild(2).GetComponent<Slider>();

            nameText.text = varName;
            valueText.text = value.ToString();
            slider.value = value;

            // The root is returned rather than the slider, so callers can reach both the value
            // text and the slider through GetChild.
            return sliderRoot;
        }
    }
}
