/*
 * Cancels display DPI scaling for the content this decorator wraps. Once loaded, it reads the
 * device transform of its presentation source and applies the inverse scale as a frozen layout
 * transform.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Interop;
using Dual_Controller;

namespace DualController.DPIPreventer
{
    class FreezeUISize : Decorator
    {
        public FreezeUISize()
        {

            this.Loaded += (s, e) =>
            {
                Matrix m = PresentationSource.FromVisual(this).CompositionTarget.TransformToDevice;
                // At a 150% display M11 and M22 are 1.5, so the scale is about 0.667. One content
                // unit then maps to one physical pixel.
                var dpiTransform = new ScaleTransform(1 / m.M11, 1 / m.M22);
                if (dpiTransform.CanFreeze) dpiTransform.Freeze();
                this.LayoutTransform = dpiTransform;
            };
        }

        /// <summary>
        /// Repeats the Loaded handler's computation, in a routed-event handler signature.
        /// </summary>
        void bi(Object s, RoutedEventArgs e)
        {
            Matrix m = PresentationSource.FromVisual(this).CompositionTarget.TransformToDevice;
            var dpiTransform = new ScaleTransform(1 / m.M11, 1 / m.M22);
            if (dpiTransform.CanFreeze) dpiTransform.Freeze();
            this.LayoutTransform = dpiTransform;
        }
    }
}
