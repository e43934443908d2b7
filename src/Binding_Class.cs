/*
 * Creates two-way WPF bindings in code from a source object to a dependency property, with an
 * optional converter. Each change on the target is pushed straight back to the source as it
 * happens.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Animation;

namespace Wpf_App
{
    public class Binding_Class
    {
        /// <summary>
        /// The binding argument is replaced by a new Binding, so whatever the caller passes is
        /// ignored and the caller's variable is left unchanged. converter must be an
        /// IValueConverter or null, or the cast throws InvalidCastException.
        /// </summary>
        public static void BD_(Binding binding, object source, string path, DependencyObject dependencyObject, DependencyProperty dependencyProperty, object converter)
        {
            binding = new Binding();
            binding.Source = source;
            binding.Path = new PropertyPath(path);
            binding.Mode = BindingMode.TwoWay;
            binding.Converter = (IValueConverter)converter;
            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            BindingOperations.SetBinding(dependencyObject, dependencyProperty, binding);
        }
        public static void BD_(Binding binding, object source, string path, DependencyObject dependencyObject, DependencyProperty dependencyProperty)
        {
            binding = new Binding();
            binding.Source = source;
            binding.Path = new PropertyPath(path);
            binding.Mode = BindingMode.TwoWay;
            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            BindingOperations.SetBinding(dependencyObject, dependencyProperty, binding);
        }

        public static void BD_(Binding binding, object source, DependencyObject dependencyObject, DependencyProperty dependencyProperty)
        {
            binding = new Binding();
            binding.Source = source;
            // With no path given, the target is tied to the source object's property named Source.
            binding.Path = new PropertyPath("Source");
            binding.Mode = BindingMode.TwoWay;
            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            BindingOperations.SetBinding(dependencyObject, dependencyProperty, binding);
        }
    }
}
