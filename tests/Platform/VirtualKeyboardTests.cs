using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Platform
{
    public class VirtualKeyboardTests
    {
        /// <summary>
        /// A 0.08 by 0.08 key with a Button at x on the board, so that a click from the rig reaches
        /// the Button.
        /// </summary>
        static GameObject Key(Transform board, string name, float x)
        {
            GameObject key = VrRig.Element(board, name, new Vector2(0.08f, 0.08f), new Vector3(x, 0, 0));
            key.AddComponent<Button>();
            return key;
        }

        [Fact]
        public void ClickingANumberFieldOpensTheNumberKeysWhichTypeIntoIt()
        {
            var rig = new VrRig();

            // A decimal field on a world canvas 2 units ahead, watched by InputFieldMagnger.
            GameObject panel = VrRig.WorldCanvas("Panel", new Vector3(0, 0, 2));
            GameObject fieldGo = VrRig.Element(panel.transform, "Mass", new Vector2(1f, 0.3f), Vector3.zero);
            var field = fieldGo.AddComponent<InputField>();
            field.contentType = InputField.ContentType.DecimalNumber;
            field.placeholder = VrRig.Element(fieldGo.transform, "Placeholder", new Vector2(1f, 0.3f), Vector3.zero).GetComponent<Image>();
            fieldGo.AddComponent<InputFieldMagnger>();

            // The keyboard as its prefab is laid out: Keys/0 the full layout, Keys/1 the number layout
            // (digits, symbols and the menu keys); not shown until a field is clicked.
            GameObject keyboard = VrRig.WorldCanvas("VRKeyBoard", Vector3.zero, active: false);
            var keys = new GameObject("Keys").transform;
            keys.SetParent(keyboard.transform, false);
            // "Total" is child 0, so Number is child 1. The check that the full layout stays
            // hidden reads Keys.GetChild(0) and depends on this order.
            new GameObject("Total").transform.SetParent(keys, false);
            GameObject number = TestLab.UI("Number", keys);
            Transform digits = TestLab.UI("Digits", number.transform).transform;
            Transform symbols = TestLab.UI("Symbols", number.transform).transform;
            Transform menu = TestLab.UI("Menu", number.transform).transform;
            // The keys are 0.1 apart and 0.08 wide, across all three layouts, so a ray aimed at
            // one key's centre hits only that key.
            GameObject one = Key(digits, "1", -0.4f), two = Key(digits, "2", -0.3f), five = Key(digits, "5", -0.2f);
            GameObject dot = Key(symbols, ".", -0.1f);
            GameObject delete = Key(menu, "DeleteBtn", 0.1f), confirm = Key(menu, "ConfirmBtn", 0.4f);
            Key(menu, "CleanBtn", 0.2f);
            GameObject fuHao = Key(menu, "FuHaoBtn", 0.3f);
            Text fuHaoText = TestLab.Text("Label", fuHao.transform);
            fuHaoText.GetComponent<RectTransform>().sizeDelta = new Vector2(0.08f, 0.08f);
            var numberKeys = number.AddComponent<NumberKeyBoard>();
            numberKeys._NumberKeyBoard = digits;
            numberKeys.FukeyBoard = symbols;
            numberKeys.MenuKeyBoard = menu;
            ShowLine.VRKeyBoard = keyboard;
            // One frame before the first click, so the new components have started.
            UnityEngine.StandIn.PlayerLoop.Tick(0.02f);

            rig.Click(fieldGo);

            Assert.Same(field, ShowLine.InstanceInputField);
            Assert.True(keyboard.activeSelf);
            Assert.True(number.activeSelf);
            Assert.False(keys.GetChild(0).gameObject.activeSelf);
            // Halfway from the hand to the field, 0.4 lower.
            Assert.True(Vector3.Distance(new Vector3(0, -0.4f, 1), keyboard.transform.position) < 1e-4f);
            Assert.False(field.placeholder.enabled);

            rig.Click(one);
            rig.Click(two);
            // FuHaoBtn hides the digit keys for the symbol keys. The second press brings the
            // digits back, which is why five is clicked after it.
            rig.Click(fuHao);
            Assert.False(digits.gameObject.activeSelf);
            Assert.Equal("符号", fuHaoText.text);
            rig.Click(dot);
            rig.Click(fuHao);
            rig.Click(five);
            // The typed text follows the key order: 1, 2, dot, 5.
            Assert.Equal("12.5", field.text);

            // Delete removes only the last character.
            rig.Click(delete);
            Assert.Equal("12.", field.text);

            rig.Click(confirm);
            Assert.False(keyboard.activeSelf);
        }
    }
}
