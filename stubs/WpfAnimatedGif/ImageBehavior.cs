// Stand-in for the WpfAnimatedGif package, which no registry here serves: it sets the image's
// source, so the GIF's first frame shows, unanimated.
using System.Windows.Controls;
using System.Windows.Media;

namespace WpfAnimatedGif;

public static class ImageBehavior
{
	public static void SetAnimatedSource(Image obj, ImageSource value)
	{
		obj.Source = value;
	}
}
