using System;
using System.Windows;
using System.Windows.Controls;
using SylaDor.Entities.IM;

namespace SylaDor.UserControls
{
    /// <summary>
    /// Picks a template per conversation part from its type and flow direction.
    /// </summary>
    public class ConversationPartsItemTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var part = item as IMConversationPart;
            if (part == null)
            {
                // Any other item, null included, throws, so the bound list must hold only
                // IMConversationPart objects.
                throw new InvalidOperationException("Object must be of type IMConversationPart.");
            }

            if (part.Type == ConversationPartType.Message)
            {
                if (part.FlowDirection == Entities.IM.FlowDirection.Down)
                {
                    return this.MessageDownTemplate;
                }
                else if (part.FlowDirection == Entities.IM.FlowDirection.Up)
                {
                    return this.MessageUpTemplate;
                }
            }
            // Non-message parts and messages with any other direction get EmptyTemplate. An unset
            // template property yields null.
            return this.EmptyTemplate;

        }

        public DataTemplate MessageDownTemplate { get; set; }
        public DataTemplate MessageUpTemplate { get; set; }
        public DataTemplate EmptyTemplate { get; set; }
    }
}
