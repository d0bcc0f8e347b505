/*
 * Models checklist objectives. Objective holds an id, a description and a completion flag, and its
 * Complete raises Completed once and then drops all subscribers. ObjectiveDecoratorBase wraps
 * another objective and forwards its id, description and completion state. Completing the
 * decorator completes the wrapped objective first, then raises the decorator's own Completed with
 * the decorator as the sender. LocalizedObjective keeps that forwarding but replaces the
 * description with a localized text.
 */
using System;

using UnityEngine;
using Sirenix.OdinInspector;

using Prinelix.Language;

namespace Prinelix
{
    [Serializable]
    public abstract class ObjectiveBase
    {
        public abstract int Id { get; }
        public abstract string Description { get; }

        public abstract bool IsCompleted { get; }
        public abstract event Action<ObjectiveBase> Completed;

        public abstract void Complete();
    }

    public class Objective : ObjectiveBase
    {
        [SerializeField]
        [GUIColor("GetColor")]
        private int _id = 0;

        [SerializeField]
        private string _description;

        /// <summary>
        /// Not serialized, so every new instance starts uncompleted.
        /// </summary>
        private bool _isCompleted = false;

        public Objective(int id)
        {
            _id = id;
        }

        /// <summary>
        /// Ids of objectives that no tutorial completer finishes.
        /// </summary>
        public static class ObjectiveType
        {
            /// <summary>Stays in the checklist; inspector ids are positive, so none matches it.</summary>
            public const int StickyObjective = -1;
        }

        /// <summary>
        /// Tints the id red in the inspector when it is 0, the default, so an id never set stands
        /// out.
        /// </summary>
        private Color GetColor() { return _id == 0 ? Color.red : Color.white; }

        public override int Id
        {
            get
            {
                return _id;
            }
        }

        public override string Description
        {
            get 
            {
                return _description;
            }
        }

        public override bool IsCompleted 
        {
            get
            {
                return _isCompleted;
            }
        }

        public override event Action<ObjectiveBase> Completed;

        /// <summary>
        /// The flag is set before handlers run, so they already see IsCompleted as true. Clearing
        /// the event afterwards means a second Complete call fires nothing unless someone
        /// subscribes again.
        /// </summary>
        public override void Complete()
        {
            _isCompleted = true;
            if (Completed == null)
            {
                return;
            }

            Completed(this);
            Completed = null;
        }
    }

    public abstract class ObjectiveDecoratorBase : ObjectiveBase
    {
        /// <summary>
        /// The wrapped objective that every forwarding member reads; the forwarding members need it
        /// to be non-null.
        /// </summary>
        [SerializeField]
        [LabelText("Decorated Objective")]
        private ObjectiveBase _objective;

        protected ObjectiveDecoratorBase(ObjectiveBase objective)
        {
            _objective = objective;
        }

        public override int Id { get { return _objective.Id; } }

        public override string Description 
        {
            get
            {
                return _objective.Description;
            }
        }

        public override bool IsCompleted
        {
            get
            {
                return _objective.IsCompleted;
            }
        }

        public override event Action<ObjectiveBase> Completed;

        /// <summary>
        /// Order: the inner objective's subscribers are called first with the inner object, then
        /// this decorator's subscribers with the decorator. After that the decorator clears its own
        /// event.
        /// </summary>
        public override void Complete()
        {
            _objective.Complete();
            if (Completed == null)
            {
                return;
            }

            Completed(this);
            Completed = null;
        }
    }

    public class LocalizedObjective : ObjectiveDecoratorBase
    {
        [SerializeField]
        [HideLabel]
        private LocalizedText _descriptionText = new LocalizedText();

        public LocalizedObjective(ObjectiveBase objective) : base(objective) { }

        public LocalizedText DescriptionText
        {
            get
            {
                return _descriptionText;
            }
            
            set
            {
                _descriptionText = value;
            }
        }

        /// <summary>
        /// Overrides the decorator's forwarding: the text is localized again on every read, and the
        /// wrapped objective's description is not used.
        /// </summary>
        public override string Description
        {
            get
            {
                return DescriptionText.ToString();
            }
        }
    }
}
