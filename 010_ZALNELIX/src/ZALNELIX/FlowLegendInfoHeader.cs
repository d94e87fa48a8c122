/*
 * Builds one legend row. It makes three 3D texts for the caption, count and value, colouring and
 * enlarging one number according to LegendHeaderMode. It registers click handlers on the count and
 * value colliders, places the icon named by Icon, and tints the background. FlowLegendInfoGroup
 * sets BackColor and LegendHeaderMode before calling Rebuild. Caption, the numbers, Icon and both
 * handlers must be set beforehand.
 */
using evvoLin.Platform.Entity;
using UnityEngine;
using Color = UnityEngine.Color;
using TextAnchor = UnityEngine.TextAnchor;

namespace ZALNELIX
{
    public class FlowLegendInfoHeader : FlowLegendInfoBaseItem
    {
        public GameObject TopLine;
        public GameObject BottomLine;
        public GameObject CaptionPlace;
        public GameObject PeopleCountPlace;
        public GameObject ValuePlace;
        public GameObject IconPlace;
        public GameObject Background;

        public GameObject Icon_0;
        public GameObject Icon_1;
        public GameObject Icon_2;
        public GameObject Icon_3;
        public GameObject Icon_4;
        public GameObject Icon_5;
        public GameObject Icon_6;
        public GameObject Icon_7;

        public string Caption { get; set; }
        public string PeopleCount { get; set; }
        public string Value { get; set; }
        public string Icon { get; set; }
        public Color CaptionColor;
        public Color NumberColor;
        public Color HighlightedNumberColor;

        public InputMaster.PointClickEventHandler CountClick { get; set; }
        public InputMaster.PointClickEventHandler ValueClick { get; set; }

        public override void Rebuild()
        {
            // When true, the value is the emphasised number; otherwise the count is.
            var b = LegendHeaderMode == LegendHeaderMode.CountIsNormalValueIsPossible;
            // The caption is 0.4 of Size.y tall and the numbers 0.35, all 0.05 deep, so text
            // follows the row height.
            var caption = FlyingText.GetObject(Caption, Vector3.zero, Quaternion.identity, Size.y * 0.4f, Size.y * 0.05f,
                TextAnchor.UpperRight, null, 1);
            caption.SetParent(CaptionPlace, true);
            caption.GetComponent<Renderer>().material.color = CaptionColor;

            var peopleCount = FlyingText.GetObject(PeopleCount, Vector3.zero, Quaternion.identity, Size.y * 0.35f, Size.y * 0.05f,
                TextAnchor.LowerRight, null, 1);
            peopleCount.SetParent(PeopleCountPlace, true);
            // The emphasised number gets HighlightedNumberColor. The other number gets NumberColor
            // if it is the count, or CaptionColor if it is the value.
            peopleCount.GetComponent<Renderer>().material.color = b ? NumberColor : HighlightedNumberColor;

            var value = FlyingText.GetObject(Value, Vector3.zero, Quaternion.identity, Size.y * 0.35f, Size.y * 0.05f,
                TextAnchor.LowerRight, null, 1);
            value.SetParent(ValuePlace, true);
            value.GetComponent<Renderer>().material.color = b ? HighlightedNumberColor : CaptionColor;
            // The emphasised number is also enlarged by 1.2.
            if (b)
            {
                value.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            }
            else
            {
                peopleCount.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            }

            // Clicks are caught by the BoxCollider on each place object, not on the generated
            // text.
            BoxCollider peopleCountCollider = this.PeopleCountPlace.GetComponent<BoxCollider>();
            InputMaster.Instance.AddPointClickEventHandler(peopleCountCollider, this.CountClick);

            BoxCollider valueCollider = this.ValuePlace.GetComponent<BoxCollider>();
            InputMaster.Instance.AddPointClickEventHandler(valueCollider, this.ValueClick);

            GameObject icon = null;
            // Each listed name instantiates the icon prefab with the same trailing digit.
            switch (Icon)
            {
                case "ZALNELIX_Cthulhu_Info_Icon_0":
                    icon = (GameObject)Instantiate(Icon_0);
                    break;
                case "ZALNELIX_Cthulhu_Info_Icon_1":
                    icon = (GameObject)Instantiate(Icon_1);
                    break;
                case "ZALNELIX_Cthulhu_Info_Icon_2":
                    icon = (GameObject)Instantiate(Icon_2);
                    break;
                case "ZALNELIX_Cthulhu_Info_Icon_3":
                    icon = (GameObject)Instantiate(Icon_3);
                    break;
                case "ZALNELIX_Cthulhu_Info_Icon_4":
                    icon = (GameObject)Instantiate(Icon_4);
                    break;
                case "ZALNELIX_Cthulhu_Info_Icon_5":
                    icon = (GameObject)Instantiate(Icon_5);
                    break;
                case "ZALNELIX_Cthulhu_Info_Icon_6":
                    icon = (GameObject)Instantiate(Icon_6);
                    break;
                case "ZALNELIX_Cthulhu_Info_Icon_7":
                    icon = (GameObject)Instantiate(Icon_7);
                    break;
            }
            // The icon is parented to IconPlace and reset to its origin.
            icon.SetParent(IconPlace, true);
            icon.transform.localPosition = Vector3.zero;
            Background.GetComponent<Renderer>().material.color = BackColor;
        }
    }
}
