// Stand-in for the maker's global coloured logger D.
using UnityEngine;

public static class D
{
    public static Line Plain(string text) => new Line(text);

    public class Line
    {
        private readonly string _text;
        private string _colour;

        public Line(string text) => _text = text;

        public Line Blue => Paint("blue");
        public Line Green => Paint("green");
        public Line Red => Paint("red");

        public void Log() => Debug.Log(_colour == null ? _text : $"<color={_colour}>{_text}</color>");

        private Line Paint(string colour)
        {
            _colour = colour;
            return this;
        }
    }
}
