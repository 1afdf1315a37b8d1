using System.Collections.Generic;

namespace PTKDependencyManager
{
    #region "ConditionalBehaviour"
    /// <summary>
    /// Strucutre of all Condition Behaviour and it's mapping
    /// Condition behaviours, which doesn't have corresponding
    /// type of mapping, will not get into this structre
    /// </summary>
    public class ConditionalBehaviour
    {
        #region "Variables"

        #region "Properties"

        /// <summary>
        /// string - Unique ID of condition behaviour
        /// </summary>
        private string conditionalTagId;
        /// <summary>
        /// Read from the uniqueID attribute of the conditional behaviour node; empty until set.
        /// </summary>
        public string ConditionalTagId
        {
            get { return conditionalTagId; }
            set { conditionalTagId = value; }
        }

        /// <summary>
        /// Resource Identifier - URI
        /// </summary>
        private string resourceIdentifier;
        public string ResourceIdentifier
        {
            get { return resourceIdentifier; }
            set { resourceIdentifier = value; }
        }

        /// <summary>
        /// If any trigger is avaiable for condition behaviour
        /// </summary>
        private bool triggerExists;
        /// <summary>
        /// False by default, so a behaviour with no Trigger node keeps an empty trigger method and
        /// parameter list.
        /// </summary>
        public bool TriggerExists
        {
            get { return triggerExists; }
            set { triggerExists = value; }
        }

        /// <summary>
        /// Method of this trigger 
        /// </summary>
        private string triggerMethod;
        public string TriggerMethod
        {
            get { return triggerMethod; }
            set { triggerMethod = value; }
        }

        /// <summary>
        /// Stores list of parameter, which is
        /// dependant to trigger method
        /// </summary>
        private List<string> triggerParameters = new List<string>();
        /// <summary>
        /// Each entry is a parameter id; a change to any of them is meant to re-evaluate this
        /// behaviour.
        /// </summary>
        public List<string> TriggerParameters
        {
            get { return triggerParameters; }
            // The setter replaces the list object, so a reference taken earlier no longer reflects
            // later changes.
            set { triggerParameters = value; }
        }

        /// <summary>
        /// Method of Behaviour 
        /// </summary>
        private string behaviourMethod;
        public string BehaviourMethod
        {
            get { return behaviourMethod; }
            set { behaviourMethod = value; }
        }

        /// <summary>
        /// In list of behaviours
        /// </summary>
        private List<string> inPara = new List<string>();
        public List<string> InPara
        {
            get { return inPara; }
            set { inPara = value; }
        }

        /// <summary>
        /// Out list of behaviours
        /// </summary>
        private List<string> outPara = new List<string>();
        public List<string> OutPara
        {
            get { return outPara; }
            set { outPara = value; }
        }

        /// <summary>
        /// Behaviour parameter sequence for calling method
        /// </summary>
        private List<string> behaviourParaSequence = new List<string>();
        /// <summary>
        /// Order matters: it gives the argument order for the behaviour method, unlike InPara and
        /// OutPara which only group parameters by direction.
        /// </summary>
        public List<string> BehaviourParaSequence
        {
            get { return behaviourParaSequence; }
            set { behaviourParaSequence = value; }
        }
        #endregion
        #endregion

        #region "Constructor"
        /// <summary>
        /// Constructor set up default values of variables
        /// </summary>
        public ConditionalBehaviour()
        {
            // Strings start empty rather than null so callers can compare them without null
            // checks; the lists are created at declaration.
            conditionalTagId = string.Empty;
            resourceIdentifier = string.Empty;
            triggerExists = false;
            triggerMethod = string.Empty;
            behaviourMethod = string.Empty;
        }
        #endregion
    }
    #endregion  
}
