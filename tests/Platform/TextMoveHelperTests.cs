using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Platform
{
    public class TextMoveHelperTests
    {
        static Text MakeText(Canvas canvas, string content)
        {
            Text text = TestLab.Text("Note", canvas.transform);
            // A 400-wide box at size 20 keeps "H2O + NaCl" on one line, so only the newline moves
            // CO2 down.
            text.GetComponent<RectTransform>().sizeDelta = new Vector2(400, 100);
            text.fontSize = 20;
            text.text = content;
            return text;
        }

        [Fact]
        public void MarkerPositionFollowsTheFragmentAlongAndDownTheText()
        {
            TestLab.Reset();
            var canvas = TestLab.UI("Canvas").AddComponent<Canvas>();
            Text text = MakeText(canvas, "H2O + NaCl\nCO2");

            Vector3 water = TextMoveHelper.GetPosAtText(canvas, text, "H2O", 1);
            Vector3 salt = TextMoveHelper.GetPosAtText(canvas, text, "NaCl", 1);
            Vector3 gas = TextMoveHelper.GetPosAtText(canvas, text, "CO2", 1);

            Assert.True(salt.x > water.x);
            Assert.Equal(water.y, salt.y, 3);
            Assert.True(gas.y < water.y);
            // A fragment that is not in the text gives Vector3.zero.
            Assert.Equal(Vector3.zero, TextMoveHelper.GetPosAtText(canvas, text, "KOH", 1));

            // Positions are given in canvas units: a canvas scaled by 2 halves them.
            canvas.scaleFactor = 2f;
            Vector3 scaled = TextMoveHelper.GetPosAtText(canvas, text, "NaCl", 1);
            Assert.Equal(salt.x / 2f, scaled.x, 3);
            Assert.Equal(salt.y / 2f, scaled.y, 3);
        }
    }
}
