/*
 * Checks how NumberDisplay lays a value over five Image components. Display builds it on an
 * inactive object and sets its private digit images and alignment by reflection. It then activates
 * the object and hands it twelve sprites whose textures are named for the character each one
 * shows, so Shown can read the display back as text, units first.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class NumberDisplayTests
{
    // A display of five digits whose sprites are named by what they show: 0-9, "-" and " ".
    private static (NumberDisplay, Image[]) Display(bool theLeftMode)
    {
        var theObject = new GameObject("Number");
        theObject.SetActive(false);
        Image[] theImages = Enumerable.Range(0, 5).Select(i => theObject.AddComponent<Image>()).ToArray();
        NumberDisplay theDisplay = theObject.AddComponent<NumberDisplay>();
        typeof(NumberDisplay).GetField("itsDigitImages", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(theDisplay, theImages);
        typeof(NumberDisplay).GetField("itsLeftMode", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(theDisplay, theLeftMode);
        theObject.SetActive(true);
        theDisplay.SetDigitSprites("0123456789- ".Select(c => Sprite.Create(
            new Texture2D(1, 1, TextureFormat.RGBA32, false) { name = c.ToString() }, new Rect(), Vector2.zero, 1f, 0, SpriteMeshType.FullRect)).ToArray());
        return (theDisplay, theImages);
    }

    // What the images show, units first.
    private static string Shown(Image[] theImages) => string.Concat(theImages.Select(theImage => theImage.sprite.texture.name));

    [Fact]
    public void RightAlignedShowsUnitsFirstWithTheSignAfterTheDigits()
    {
        (NumberDisplay theDisplay, Image[] theImages) = Display(false);

        // Before any value is set, all five images are blank; -42 puts the units first and the
        // sign after the digits, and 0 shows a single digit.
        Assert.Equal("     ", Shown(theImages));
        theDisplay.SetValue(-42);
        Assert.Equal("24-  ", Shown(theImages));
        theDisplay.SetValue(0);
        Assert.Equal("0    ", Shown(theImages));
    }

    [Fact]
    public void LeftAlignedPushesTheDigitsToTheLastImages()
    {
        (NumberDisplay theDisplay, Image[] theImages) = Display(true);

        // Left alignment keeps the same order but moves it to the last images.
        theDisplay.SetValue(42);
        Assert.Equal("   24", Shown(theImages));
        theDisplay.SetValue(-42);
        Assert.Equal("  24-", Shown(theImages));
    }

    [Fact]
    public void BarAndBlank()
    {
        (NumberDisplay theDisplay, Image[] theImages) = Display(false);

        // CancelValue(2) shows two bars from the first image on, and ResetValue blanks them all.
        theDisplay.CancelValue(2);
        Assert.Equal("--   ", Shown(theImages));
        theDisplay.ResetValue();
        Assert.Equal("     ", Shown(theImages));
    }

    [Fact]
    public void SameValueSetInTheBlankOfABlinkIsShownAgain()
    {
        (NumberDisplay theDisplay, Image[] theImages) = Display(false);

        theDisplay.SetValue(42);
        theDisplay.Blink(3);
        // At 0.4 seconds into the blink the display is blank; setting the value it already holds
        // shows that value again instead of skipping it.
        Game.Play("wait 0.4");
        Assert.Equal("     ", Shown(theImages));
        theDisplay.SetValue(42);
        Assert.Equal("24   ", Shown(theImages));
    }
}
