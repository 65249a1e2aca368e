/*
 * A DoubleAnimation that carries an arbitrary Args dictionary for whoever handles the animation.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Animation;

namespace RealPresenceContent.Utilities
{
    public class RPDDoubleAnimation : DoubleAnimation
    {
        Dictionary<string, object> _args;
        public Dictionary<string, object> Args
        {
            get { return _args; }
            set { _args = value; }
        }

        /// <summary>
        /// Freezable cloning goes through this factory, so copies share the same Args dictionary
        /// reference.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {            
            return new RPDDoubleAnimation { Args = this.Args };
        }

    }
}
