/*
 * Holds one arbitrary value in its Data property. Deriving from Freezable lets an instance placed
 * in resources take part in bindings, so Data can carry a value to elements outside the visual
 * tree.
 */
using System.Windows;

namespace hc_browser_Settings2.ViewModel
{
    /// <summary>
    /// https://stackoverflow.com/questions/41531604/binding-two-parameters-to-iconverter
    /// </summary>
    public class BindingProxy : Freezable
    {

        #region ОбъявлениеМетодов

        /// <summary>
        /// Freezable requires this override to create new instances when it clones.
        /// </summary>
        protected override Freezable CreateInstanceCore() { return new BindingProxy(); }

        #endregion



        #region Объявление переменных

        public static readonly DependencyProperty DataProperty = 
            DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy), new UIPropertyMetadata(null));

        public object Data
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        #endregion

    }
}
