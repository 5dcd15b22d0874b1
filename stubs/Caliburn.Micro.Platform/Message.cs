// Stand-in for the WPF part of Caliburn.Micro, which the package registry here does not serve:
// the attached property Message.Attach, "[Event E] = [Action M]" or "[Action M($source)]",
// several joined by ';', calling M on the element's DataContext when E is raised.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;

namespace Caliburn.Micro
{
    public static class Message
    {
        public static readonly DependencyProperty AttachProperty = DependencyProperty.RegisterAttached(
            "Attach", typeof(string), typeof(Message), new PropertyMetadata(null, OnAttachChanged));

        static readonly Regex MessagePattern = new Regex(@"\[Event\s+(\w+)\]\s*=\s*\[Action\s+(\w+)(?:\((.*?)\))?\]");

        public static void SetAttach(DependencyObject element, string value)
        {
            element.SetValue(AttachProperty, value);
        }

        public static string GetAttach(DependencyObject element)
        {
            return (string)element.GetValue(AttachProperty);
        }

        static void OnAttachChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            foreach (var message in ((string)e.NewValue ?? "").Split(';'))
            {
                var match = MessagePattern.Match(message);
                if (!match.Success)
                    continue;
                var trigger = element.GetType().GetEvent(match.Groups[1].Value);
                var action = new ActionMessage(element, match.Groups[2].Value, match.Groups[3].Value);
                trigger.AddEventHandler(element, Delegate.CreateDelegate(trigger.EventHandlerType, action, typeof(ActionMessage).GetMethod("Execute")));
            }
        }

        class ActionMessage
        {
            readonly DependencyObject source;
            readonly string methodName;
            readonly string[] parameters;

            public ActionMessage(DependencyObject source, string methodName, string parameters)
            {
                this.source = source;
                this.methodName = methodName;
                this.parameters = parameters.Split(',').Select(p => p.Trim()).Where(p => p.Length > 0).ToArray();
            }

            public void Execute(object sender, EventArgs e)
            {
                var target = ((FrameworkElement)source).DataContext;
                if (target == null)
                    return;
                // Only this element's DataContext is searched, and each argument but $source is
                // passed as its raw string; Caliburn.Micro walks up the element tree for a target
                // and converts arguments to the method's parameter types.
                var method = target.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == parameters.Length);
                if (method != null)
                    method.Invoke(target, parameters.Select(p => p == "$source" ? source : (object)p).ToArray());
            }
        }
    }
}
