using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Xml;
using PTKCommonProfileInterfaceLib;
using DependencyManager;

namespace PTKDependencyManager
{
    /// <summary>
    /// Allows the calling client to interact with the dependency engine
    /// </summary>
    public class CoreManager
    {
        //Fields
        private readonly List<string> persistentChainedParameters = new List<string>();
        /// <summary>
        /// These flags receive the callback's transaction results and are overwritten on every
        /// call.
        /// </summary>
        private bool beginTransaction;
        private Dictionary<string, ConditionalBehaviour> conditionalBehaviours = new Dictionary<string, ConditionalBehaviour>();
        private bool endTransaction;
        private List<string> listOfInAndTriggerPars = new List<string>();
        /// <summary>
        /// Maps parameter ids to values and types for the current transaction, filled from the
        /// device and from behaviour outputs.
        /// </summary>
        private Dictionary<string, Parameter> dataStore = new Dictionary<string, Parameter>();
        private Assembly compiledAssembly;
        private IDeviceParameterModel callBack;

        /// <summary>
        /// Contains functionality to initialize the dependency engine into action.
        /// Prepares the required objects for dependency engines to function properly.
        /// </summary>
        /// <param name="deviceCallback">IDeviceParameterModel</param>
        /// <param name="xmlInParameter">Logic File path</param>
        /// <param name="bRet"></param>
        /// <returns></returns>
        public void InitializeBehaviorModel(IDeviceParameterModel deviceCallback, string xmlInParameter, out bool bRet)
        {
            // The callback is needed for every later transaction, fetch and set call.
            callBack = deviceCallback;

            // extract conditional behaviour from the passed DDML logic file
            ExtractConditionalBehaviours(xmlInParameter);


            // bRet is false when no valid behaviour was parsed, and also when the dependency
            // classes could not be prepared.
            if (conditionalBehaviours.Count > 0)
            {
                var listOfBehaviourIds = new List<string>(conditionalBehaviours.Keys);

                // fill all the triggers and in parameters for all the conditional behaviours into a list
                foreach (string key in listOfBehaviourIds)
                {
                    // fill all the inned parameters into a list
                    if (conditionalBehaviours[key].InPara.Count > 0)
                        foreach (string inParaId in conditionalBehaviours[key].InPara)
                            if (!listOfInAndTriggerPars.Contains(inParaId))
                                listOfInAndTriggerPars.Add(inParaId);

                    // fill all the trigger parameters into a list
                    if (conditionalBehaviours[key].TriggerParameters.Count > 0)
                        foreach (string triggerParaId in conditionalBehaviours[key].TriggerParameters)
                            if (!listOfInAndTriggerPars.Contains(triggerParaId))
                                listOfInAndTriggerPars.Add(triggerParaId);
                }

                // Now look throughout the whole logic file and get all the distinct resource identifiers
                // Distinct resource identifiers are used to load the dependeby classes
                var listOfResourceIdentifiers = new List<string>();
                // Each distinct resource identifier is loaded once, however many behaviours share
                // it.
                foreach (string key in listOfBehaviourIds)
                {
                    string resourceIdentifier = conditionalBehaviours[key].ResourceIdentifier;
                    if (!listOfResourceIdentifiers.Contains(resourceIdentifier))
                        listOfResourceIdentifiers.Add(resourceIdentifier);
                }

                var dependencyLoader = new DependencyLoader();

                // call the loader to load the dependency classes for the found resource Identifiers
                string[] arrayResourceIdentifiers = listOfResourceIdentifiers.ToArray();
                // A null assembly leaves ExecuteDependency doing nothing on later calls.
                compiledAssembly = dependencyLoader.PrepareAssembly(arrayResourceIdentifiers);

                // if the dependency class logic is loaded and ready to be used for the above resource ids, return true 
                if (compiledAssembly != null)
                {

                    bRet = true;
                }
                else
                {
                    bRet = false;
                    Trace.WriteLine(Resource.LogicFile_Loading_Error);
                }
            }
            else
            {
                bRet = false;
                Trace.WriteLine(Resource.CoreManager_InitializeBehaviorModel_DDXML_Parsing_Error_or_Corrupt_Ill_Formed_DDXML_passed);
            }
        }

        /// <summary>
        /// Contains functionality to execute all the conditional behaviours which depend on the parameter passed.
        /// The result of the execution is sent to the hosting device
        /// </summary>
        /// <param name="xmlParameterId">Parameter which when modified will call this fucnction.</param>
        public void ParameterChanged(string xmlParameterId)
        {
            // Each change starts with an empty data store and chain history, so values from a
            // previous change are never reused.
            callBack.BeginTransaction(out beginTransaction);
            if (beginTransaction)
            {
                dataStore.Clear();
                persistentChainedParameters.Clear();
                string parametersToSet = string.Empty;
                // Parameters that no behaviour uses as a trigger or an input are ignored.
                if (listOfInAndTriggerPars.Contains(xmlParameterId))
                {
                    foreach (string key in conditionalBehaviours.Keys)
                    {
                        if (conditionalBehaviours[key].TriggerParameters.Contains(xmlParameterId) || conditionalBehaviours[key].InPara.Contains(xmlParameterId))
                        {
                            string parameterInfo = string.Empty;
                            bool bParaFound = false;
                            string keysToCheck = EvaluateDependency(key);
                            callBack.GetParameters(keysToCheck, out parameterInfo, out bParaFound);
                            if (bParaFound)
                            {
                                PopulateDataStore(parameterInfo);
                                var inputs =
                                    new object[
                                        conditionalBehaviours[key].InPara.Count + conditionalBehaviours[key].OutPara.Count];
                                string currentResource = conditionalBehaviours[key].ResourceIdentifier;
                                ExecuteDependency(ref parametersToSet, inputs, key, currentResource);

                                // Chaining is not applied on this path. Only the behaviour's own
                                // outputs are sent.
                                List<string> chainedParameters = new List<string>(parametersToSet.Split(';'));
                                chainedParameters.Remove(string.Empty);

                                string parametersToBeSet = GenerateParameterUpdates(parametersToSet);
                                bool settingParametersBool;

                                callBack.SetParameters(parametersToBeSet, out settingParametersBool);

                                // if setting parameters succeeded
                                if (settingParametersBool)
                                {
                                    Trace.WriteLine(Resource.CoreManager_ExplicitDependencyExecution_Hitting_End_Transaction_now_);
                                    dataStore.Clear();
                                    Trace.WriteLine(Resource.CoreManager_ExplicitDependencyExecution_Datastore_Cleared_);
                                    // Processing stops at the first behaviour whose results the
                                    // device accepts. Later behaviours that depend on the same
                                    // parameter do not run in this call.
                                    break;
                                }
                            }
                        }
                    }
                }
                callBack.EndTransaction(out endTransaction);
            }
            Trace.WriteLine(Resource.CoreManager_ParameterChanged_Dependency_Manager_Ended);
        }

        /// <summary>
        /// Contains functionality to uload the conditional behaviours that were loaded into the dependency engine
        /// This function will not be called by the device SM since it is visible only to the hosting device.
        /// </summary>
        /// <returns>If the unloading is successful will return true or else false</returns>
        public void UnloadBehaviorModel(out bool bRet)
        {
            //Release all the collections
            dataStore = null;
            // After unloading, these collections are null, so the engine cannot run behaviours
            // until it is set up again.
            conditionalBehaviours = null;
            listOfInAndTriggerPars = null;
            bRet = true;
        }

        /// <summary>
        /// Contains functionality to execute conditional behaviours which are mapped to the conditional id's.
        /// If an empty string is passed, all the conditional behaviours are executed.
        /// The result of the execution is sent to the hosting device.
        /// The data-flow is the same as in the ParameterChanged method.
        /// </summary>
        /// <param name="bstrBehaviorId">The conditional behavior Id</param>
        public void ExecuteConditionalBehavior(string bstrBehaviorId)
        {
            ExplicitDependencyExecution(bstrBehaviorId);
        }

        /// <summary>
        /// Contains functionality to execute methods/functions that the behaviour/logic requires.
        /// The name of the function is stored into the Conditional Behavior dictionary that the
        /// VELTEVIK Library maintains while loading the ddxml if the function call is activated,
        /// either by a parameter change or by a explicit function call.
        /// Each function is called with a predefined Parameter-In and Parameter-Out.
        /// </summary>
        /// <param name="parametersToSet"></param>
        /// <param name="inputs"></param>
        /// <param name="key"></param>
        /// <param name="currentResource"></param>
        private void ExecuteDependency(ref string parametersToSet, object[] inputs, string key, string currentResource)
        {

            // Currently the string handling functions here assume that a logic file can only contain
            // logic which is related to ONLY a specific nodeId. The following logic will have to be modified
            // if this requirement is no longer pertinent
            // Currently we are charping the version number of the logic resources. This is done since the dependency class instances are stored with the behavior name not with the version number.
            string modifiedResourceString = currentResource.Substring(0, currentResource.Length - 3);

            if (compiledAssembly != null)
            {
                // Each resource identifier loses its last three characters before the type lookup,
                // because dependency classes are named after the behaviour and not its version.
                // For example "PumpLogic1.0" becomes "PumpLogic" and resolves to
                // "DDXML_V4._2.PumpLogic". An identifier shorter than three characters makes
                // Substring throw. A name with no matching type makes GetType return null, and
                // CreateInstance then throws.
                Type myType = compiledAssembly.GetType("DDXML_V4._2." + modifiedResourceString);
                object myInstance = Activator.CreateInstance(myType);
                MethodInfo[] classMethods = myType.GetMethods();

                if (conditionalBehaviours[key].TriggerExists)
                {
                    foreach (MethodInfo method in classMethods)
                    {
                        // look for the named function
                        // a. call the function with the given parameters
                        //    and collect the parameters to be set
                        // b. call the function with the b-set of parameters

                        if (method.Name.Equals(conditionalBehaviours[key].TriggerMethod))
                        {
                            #region Populate trigger objects
                            // Trigger arguments are built in TriggerParameters order. That order
                            // must match the trigger method's parameter list, because index i
                            // walks the method parameters in step.
                            var triggerInputs = new object[conditionalBehaviours[key].TriggerParameters.Count];

                            // counter for parameter index
                            int i = 0;
                            int j = 0;
                            ParameterInfo[] methodParameters = method.GetParameters();

                            // get the in parameters for the function
                            if (conditionalBehaviours[key].TriggerParameters.Count > 0)
                                foreach (string parameter in conditionalBehaviours[key].TriggerParameters)
                                {
                                    //Condition to check the data type of the element in 
                                    //successive distinct types within the same funciton.
                                    Type methodParameterType = methodParameters[i++].ParameterType;
                                    var typeConverter = TypeDescriptor.GetConverter(methodParameterType);

                                    if (typeConverter != null && methodParameterType.FullName != null)
                                    {
                                    
                                        Type myTestType = Type.GetType(methodParameterType.FullName);
                                        // Array-typed parameters are built from the
                                        // comma-separated stored value. Every other type goes
                                        // through its TypeConverter from the stored string.
                                        if (myTestType != null && myTestType.Name.Contains(Resource.SquareBraces))
                                        {
                                            // An array argument is filled only when the stored
                                            // datatype is "Array" or contains "string". Otherwise
                                            // nothing is placed in this slot.
                                            if (dataStore[parameter].Datatype.Equals("Array", StringComparison.InvariantCultureIgnoreCase) || dataStore[parameter].Datatype.ToLower().Contains("string"))
                                            {
                                                String[] initialValues = dataStore[parameter].Value.Split(Resource.Comma);
                                                object myArrayObject =
                                                    InitializeInputArrayObject(myTestType, initialValues);
                                                triggerInputs[j++] = myArrayObject;
                                            }
                                        }
                                        else
                                            triggerInputs[j++] = typeConverter.ConvertFromString(dataStore[parameter].Value);
                                    }
                                }
                            #endregion

                            Type triggerReturnType = method.ReturnType;
                            // The trigger's return value is converted to its declared return type.
                            // The behaviour method runs only when its text equals "True", ignoring
                            // case.
                            object triggerResult = Convert.ChangeType(method.Invoke(myInstance, triggerInputs), triggerReturnType);

                            if (triggerResult != null)
                            {
                                string logicResult = triggerResult.ToString();
                                // find the behavior method name in the dependency class

                                // Any other result, including "False", leaves parametersToSet
                                // unchanged for this behaviour.
                                if (logicResult.Equals(bool.TrueString, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    foreach (MethodInfo behaviourMethod in classMethods)
                                    {
                                        if (behaviourMethod.Name.Equals(conditionalBehaviours[key].BehaviourMethod))
                                        {
                                            ParameterInfo[] behaviourParameters = behaviourMethod.GetParameters();

                                            //Prepare the object array with correct object type.
                                            PrepareObjectArray(inputs, key, behaviourParameters);
                                            Type behaviourReturnType = behaviourMethod.ReturnType;
                                            object output = Convert.ChangeType(behaviourMethod.Invoke(myInstance, inputs), behaviourReturnType);

                                            //Create the semi-colon seperated array of parameter key and out value of the in-parameter
                                            if (output != null)
                                            {
                                                // The inputs array holds the in-parameters first and
                                                // the out-parameters after them, so x starts at
                                                // InPara.Count. The out-parameter id is found at x -
                                                // InPara.Count. With 2 in and 1 out, x runs only as
                                                // 2 and maps to OutPara[0].
                                                for (int x = conditionalBehaviours[key].InPara.Count; x < (conditionalBehaviours[key].InPara.Count + conditionalBehaviours[key].OutPara.Count); x++) //x counts the output parameters
                                                {
                                                    string finalResult = string.Empty;
                                                    Type outputParam = inputs[x].GetType();
                                                    // Array outputs are flattened with a comma after
                                                    // every element, so {1, 2} becomes "1,2,". Scalar
                                                    // outputs use ToString.
                                                    if (outputParam.Name.Contains(Resource.SquareBraces))
                                                        foreach (object singleOuputParam in (IEnumerable)inputs[x])
                                                            finalResult = finalResult + singleOuputParam + ",";
                                                    else
                                                        finalResult = inputs[x].ToString();
                                                    // Each result is appended as "Method.OutId:value;".
                                                    // GenerateParameterUpdates and the chaining code
                                                    // split on ';' and ':' and depend on this layout.
                                                    parametersToSet +=
                                                        behaviourMethod.Name +
                                                        "." +
                                                        conditionalBehaviours[key].OutPara[(x -
                                                                                              conditionalBehaviours[key].InPara
                                                                                                                        .Count)] +
                                                        ":" + finalResult + ";";
                                                    //Update the datastore with the new outparameter to be used in further dependency execution
                                                    UpdateDataStore(key, finalResult, x, behaviourParameters);

                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    foreach (MethodInfo method in classMethods)
                    {
                        // find the behavior method name in the dependency class
                        if (method.Name.Equals(conditionalBehaviours[key].BehaviourMethod))
                        {
                            ParameterInfo[] methodParameters = method.GetParameters();

                            //Prepare the object array with correct object type.
                            PrepareObjectArray(inputs, key, methodParameters);

                            //Create invocation result for the execution methods
                            Type functionReturnType = method.ReturnType;
                            // Exceptions from the behaviour call are traced with their inner
                            // exception and are not rethrown. A failing behaviour simply adds
                            // nothing to parametersToSet.
                            try
                            {
                                object output = Convert.ChangeType(method.Invoke(myInstance, inputs),
                                                                    functionReturnType);
                                //Create the semi-colon seperated array of parameter key and out value of the in-parameter
                                if (output != null)
                                {
                                    // Same in-then-out layout as the trigger branch. Index i runs
                                    // over the out-parameter slots only, and i - InPara.Count
                                    // selects the out-parameter id.
                                    for (int i = conditionalBehaviours[key].InPara.Count;
                                         i <
                                         (conditionalBehaviours[key].InPara.Count +
                                          conditionalBehaviours[key].OutPara.Count);
                                         i++) //i counts the output parameters
                                    {
                                        string finalResult = string.Empty;
                                        Type outputParam = inputs[i].GetType();
                                        if (outputParam.Name.Contains(Resource.SquareBraces))
                                            foreach (object singleOuputParam in (IEnumerable)inputs[i])
                                                finalResult = finalResult + singleOuputParam + ",";
                                        else
                                            finalResult = inputs[i].ToString();
                                        parametersToSet +=
                                            method.Name +
                                            "." +
                                            conditionalBehaviours[key].OutPara[(i -
                                                                                  conditionalBehaviours[key].InPara
                                                                                                            .Count)] +
                                            ":" + finalResult + ";";
                                        //Update the datastore with the new outparameter to be used in further dependency execution
                                        UpdateDataStore(key, finalResult, i, methodParameters);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Invoke wraps failures of the called method, so the useful cause
                                // is in InnerException.
                                Trace.WriteLine(ex.InnerException,
                                                 Resource.CoreManager_ExecuteDependency_Exception_Probabale_causes);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Records an out-parameter's new value so that later behaviours in the same run read it
        /// instead of asking the device. Only by-reference parameters, whose type name ends in
        /// "&amp;", are recorded, and the "&amp;" is stripped to find the element type.
        /// </summary>
        void UpdateDataStore(string key, string finalResult, int counter, ParameterInfo[] methodParameters)
        {
            // counter is an index into the combined in-then-out layout, so methodParameters must
            // be in that same order.
            Type paramExtractedFromMethodParameters = methodParameters[counter].ParameterType;
            Type myVarType = null;
            if (paramExtractedFromMethodParameters.Name.EndsWith("&") && paramExtractedFromMethodParameters.FullName != null)
            {
                myVarType = Type.GetType(paramExtractedFromMethodParameters.FullName.Remove(paramExtractedFromMethodParameters.FullName.IndexOf('&')));
            }

            if (myVarType != null)
            {
                Parameter dataElement = new Parameter { Value = finalResult, Datatype = myVarType.ToString() };
                // The entry is added when new and otherwise only its Value is replaced, so the
                // existing Datatype is kept.
                if (!dataStore.ContainsKey(conditionalBehaviours[key].OutPara[(counter - conditionalBehaviours[key].InPara.Count)]))
                    dataStore.Add(conditionalBehaviours[key].OutPara[(counter - conditionalBehaviours[key].InPara.Count)], dataElement);
                else
                    dataStore[conditionalBehaviours[key].OutPara[(counter - conditionalBehaviours[key].InPara.Count)]].Value = finalResult;
            }
        }


        //This function needs better way of preparing the object arrary.
        private void PrepareObjectArray(object[] inputs, string key, IList<ParameterInfo> methodParameters)
        {
            // i indexes the inputs array and j indexes the method parameters. Both follow
            // BehaviourParaSequence, which must list parameters in the same order as the behaviour
            // method's signature.
            int i = 0; // counter for overall in/out parameters
            int j = 0; // counter for individual parameter index
            
            foreach (string parameter in conditionalBehaviours[key].BehaviourParaSequence)
            {
                // A parameter listed both as in and as out is treated as in, because this test
                // comes first.
                if (conditionalBehaviours[key].InPara.Contains(parameter))
                {
                    Type methodParameterType = methodParameters[j++].ParameterType;
                    TypeConverter typeConverter = TypeDescriptor.GetConverter(methodParameterType);

                    if (typeConverter != null)
                    {
                        Type myTestType = Type.GetType(methodParameterType.FullName);
                        if (myTestType != null && myTestType.Name.Contains(Resource.SquareBraces))
                        {
                            if (dataStore[parameter].Datatype.Equals("Array", StringComparison.InvariantCultureIgnoreCase) || dataStore[parameter].Datatype.ToLower().Contains("string"))
                            {
                                String[] initialValues = dataStore[parameter].Value.Split(Resource.Comma);
                                object myArrayObject =
                                    InitializeInputArrayObject(myTestType, initialValues);
                                inputs[i++] = myArrayObject;
                            }
                        }
                        else
                            inputs[i++] = typeConverter.ConvertFromString(dataStore[parameter].Value);
                    }
                }

                else if (conditionalBehaviours[key].OutPara.Contains(parameter))
                {
                    // Out-parameters are passed by reference. Each gets a starting value: "0" for
                    // scalars, false for Boolean, and an empty array for array types.
                    Type methodParameterType = methodParameters[j++].ParameterType;

                    //This Type testVar, will be used to resolve the array types of the functions passed 
                    Type testVar = null;
                    // The "&" is stripped so the converter and array factory see the element type
                    // rather than the by-reference type.
                    if(methodParameterType.Name.EndsWith("&") && methodParameterType.FullName != null)
                        testVar = Type.GetType(methodParameterType.FullName.Remove(methodParameterType.FullName.IndexOf('&')));

                    if (testVar != null && !testVar.Name.Equals(Resource.Boolean, StringComparison.InvariantCultureIgnoreCase) && !testVar.Name.Contains(Resource.SquareBraces))
                    {
                        TypeConverter typeConverter = TypeDescriptor.GetConverter(testVar);
                        if (typeConverter != null)
                        {
                            object initialValue = typeConverter.ConvertFromString("0");
                            inputs[i++] = initialValue;
                        }
                    }
                    else if (testVar != null && testVar.Name.Equals(Resource.Boolean, StringComparison.InvariantCultureIgnoreCase) && !testVar.Name.Contains(Resource.SquareBraces))
                    {
                        TypeConverter typeConverter = TypeDescriptor.GetConverter(testVar);
                        if (typeConverter != null)
                        {
                            object initialValue = typeConverter.ConvertFromString(Resource.falseString);
                            inputs[i++] = initialValue;
                        }
                    }


                    else if (testVar != null && !testVar.Name.Equals(Resource.Boolean, StringComparison.InvariantCultureIgnoreCase) && testVar.Name.Contains(Resource.SquareBraces))
                    {
                        TypeConverter typeConverter = TypeDescriptor.GetConverter(testVar);
                        if (typeConverter != null)
                        {
                            object myArrayObject = InitializeArrayObject(testVar);
                            inputs[i++] = myArrayObject;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Initialize Array dynamic input arguments for OUT
        /// </summary>
        /// <param name="outType"></param>
        /// <returns></returns>
        private static object InitializeArrayObject(Type outType)
        {
            object retVal;

            // Matching is by substring of the type name (Byte by prefix, so that SByte is not taken
            // for it), and the first match wins, so the order of these tests decides which branch a
            // name falls into.
            if (outType.Name.Contains(Resource.UInt16))
                retVal = new UInt16[0];
            else if (outType.Name.Contains(Resource.UInt32))
                retVal = new UInt32[0];
            else if (outType.Name.Contains(Resource.UInt64))
                retVal = new UInt64[0];
            else if (outType.Name.StartsWith(Resource.Byte))
                retVal = new Byte[0];
            else if (outType.Name.Contains(Resource.Char))
                retVal = new Char[0];
            else if (outType.Name.Contains(Resource.Decimal))
                retVal = new Decimal[0];
            else if (outType.Name.Contains(Resource.Double))
                retVal = new Double[0];
            else if (outType.Name.Contains(Resource.Single))
                retVal = new Single[0];
            else if (outType.Name.Contains(Resource.Int32))
                retVal = new Int32[0];
            else if (outType.Name.Contains(Resource.Int64))
                retVal = new Int64[0];
            else if (outType.Name.Contains(Resource.SByte))
                retVal = new SByte[0];
            else if (outType.Name.Contains(Resource.Int16))
                retVal = new Int16[0];
            else if (outType == typeof(string[]))
                retVal = new String[0];
            else
            {
                // An unknown element type yields null, which is then passed to the method as the
                // out-argument's starting value.
                retVal = null;
                Trace.WriteLine(Resource.CoreManager_InitializeArrayObject_Unidentified_datatype_detected_in_logic_file);
            }
            return retVal;
        }

        /// <summary>
        /// Initialize Array dynamic input arguments for IN
        /// </summary>
        /// <param name="inType">The type of the traget object</param>
        /// <param name="initialValues">The string array with desired values</param>
        /// <returns></returns>
        private static object InitializeInputArrayObject(Type inType, string[] initialValues)
        {
            object retVal;
            // The array length equals the number of comma-separated pieces. A trailing comma adds
            // an empty last piece, and the numeric conversions cannot parse it.
            var arrayLength = initialValues.Length;
            // The same substring matching and order as InitializeArrayObject apply here. Each
            // piece is converted with Convert, so the current culture governs the number format.
            if (inType.Name.Contains(Resource.UInt16))
            {
                var genericValues = new UInt16[arrayLength];
                for (int i = 0; i < genericValues.Length; i++)
                    genericValues[i] = Convert.ToUInt16(initialValues[i]);
                retVal = genericValues;
            }
            else if (inType.Name.Contains(Resource.UInt32))
            {
                var genericValues = new UInt32[arrayLength];
                for (int i = 0; i < genericValues.Length; i++)
                    genericValues[i] = Convert.ToUInt32(initialValues[i]);
                retVal = genericValues;
            }
            else if (inType.Name.Contains(Resource.UInt64))
            {
                var genericValues = new UInt64[arrayLength];
                for (int i = 0; i < genericValues.Length; i++)
                    genericValues[i] = Convert.ToUInt64(initialValues[i]);
                retVal = genericValues;
            }
            else if (inType.Name.StartsWith(Resource.Byte))
            {
                var genericValues = new Byte[arrayLength];
                for (int i = 0; i < genericValues.Length; i++)
                    genericValues[i] = Convert.ToByte(initialValues[i]);
                retVal = genericValues;
            }
            else if (inType.Name.Contains(Resource.Char))
            {
                var genericValues = new Char[arrayLength];
                for (int i = 0; i < genericValues.Length; i++)
                    genericValues[i] = Convert.ToChar(initialValues[i]);
                retVal = genericValues;
            }
            else if (inType.Name.Contains(Resource.Decimal))
            {
                var genericValues = new Decimal[arrayLength];
                for (int i = 0; i < genericValues.Length; i++)
                    genericValues[i] = Convert.ToDecimal(initialValues[i]);
                retVal = genericValues;
            }
            else if (inType.Name.Contains(Resource.Double))
            {
                var genericValues = new Double[arrayLength];
                for (int i = 0; i < genericValues.Length; i++)
                    genericValues[i] = Convert.ToDouble(initialValues[i]);
                retVal = genericValues;
            }
            else if (inType.Name.Contains(Resource.Single))
            {
                var genericValues = new Single[arrayLength];
                for (int i = 0; i < genericValues.Length; i++)
                    genericValues[i] = Convert.ToSingle(initialValues[i]);
                retVal = genericValues;
            }
            else if (inType.Name.Contains(Resource.Int32))
            {
                var genericValues = new Int32[arrayLength];
                for (int i = 0; i < genericValues.Length; i++)
                    genericValues[i] = Convert.ToInt32(initialValues[i]);
                retVal = genericValues;
            }
            else if (inType.Name.Contains(Resource.Int64))
            {
                var genericValues = new Int64[arrayLength];
                for (int i = 0; i < genericValues.Length; i++)
                    genericValues[i] = Convert.ToInt64(initialValues[i]);
                retVal = genericValues;
            }
            else if (inType.Name.Contains(Resource.SByte))
            {
                var genericValues = new SByte[arrayLength];
                for (int i = 0; i < genericValues.Length; i++)
                    genericValues[i] = Convert.ToSByte(initialValues[i]);
                retVal = genericValues;
            }
            else if (inType.Name.Contains(Resource.Int16))
            {
                var genericValues = new Int16[arrayLength];
                for (int i = 0; i < genericValues.Length; i++)
                    genericValues[i] = Convert.ToInt16(initialValues[i]);
                retVal = genericValues;
            }
            else if (inType == typeof(string[]))
            {
                var genericValues = new String[arrayLength];
                for (int i = 0; i < genericValues.Length; i++)
                    genericValues[i] = initialValues[i];
                retVal = genericValues;
            }
            else
            {
                retVal = null;
                Trace.WriteLine(Resource.CoreManager_InitializeArrayObject_Unidentified_datatype_detected_in_logic_file);
            }
            return retVal;
        }

        //This function is used to generate the final set of parameters to set
        private string GenerateParameterUpdates(string parametersToSet)
        {
            // Builds the document handed to SetParameters: a declaration, then a root
            // "parameterInfo" element with one child per "id:value" entry.
            var parametersToBeSet = new XmlDocument();
            XmlDeclaration parameterDeclaration = parametersToBeSet.CreateXmlDeclaration(Resource.CoreManager_GenerateParameterUpdates__1_0, Resource.CoreManager_GenerateParameterUpdates_utf_8, null);
            XmlElement elementParameterInfo = parametersToBeSet.CreateElement("parameterInfo");
            parametersToBeSet.InsertBefore(parameterDeclaration, parametersToBeSet.DocumentElement);
            parametersToBeSet.AppendChild(elementParameterInfo);

            // Empty pieces come from the trailing ';'. Only one empty entry is removed, because
            // Remove deletes just the first match.
            List<string> pars = new List<string>(parametersToSet.Split(';'));
            pars.Remove("");

            foreach (string parameter in pars)
            {
                // The split happens only at the first ':', so values that contain ':' stay whole.
                // For example "Calc.P1:1:2" gives id "Calc.P1" and val "1:2". An entry with no ':'
                // makes idAndValue[1] throw.
                string[] idAndValue = parameter.Split(new[] { ':' }, 2);
                string paraValue = idAndValue[1];
                string paraId = idAndValue[0];
                XmlElement parameterElement = parametersToBeSet.CreateElement(Resource.parameterIndicator);
                XmlAttribute idAttribute = parametersToBeSet.CreateAttribute("id");
                idAttribute.Value = paraId;
                XmlAttribute valueAttribute = parametersToBeSet.CreateAttribute("val");
                valueAttribute.Value = paraValue;
                parameterElement.Attributes.Append(idAttribute);
                parameterElement.Attributes.Append(valueAttribute);
                elementParameterInfo.AppendChild(parameterElement);
            }
            return parametersToBeSet.OuterXml;
        }

        //This function gets the chained In-Out params and helps the out of one conditional behaviour in trigger another
        private string ExecuteChainDependency(ref string parametersToSet, List<string> chainedParameters)
        {
            // Runs behaviours whose in-parameters were produced as outputs, so one rule's result
            // feeds the next.
            var listOfBehaviourIds = new List<string>(conditionalBehaviours.Keys);
            var matchingBehaviorIds = new List<string>();

            //This loop maintains a persistance of parameters which are already chained to avoid cyclic interdependency
            foreach (string chain in chainedParameters)
            {
                // Entries seen once are remembered for the whole transaction. Only entries not
                // seen before start a further round of chaining, which ends recursion on repeated
                // identical results.
                if (!persistentChainedParameters.Contains(chain))
                    persistentChainedParameters.Add(chain);
            }

            //Call the dependency execution methods with the in parameters available in the chained parameter list
            foreach (string chainedParameter in chainedParameters)
            {
                matchingBehaviorIds.Clear();
                // The text before the first ':' is the "Method.OutId" part of an entry; behaviours
                // are matched on the bare OutId.
                string[] combo = chainedParameter.Split(':');
                string chainedInPar = combo[0].Substring(combo[0].IndexOf('.') + 1);
                foreach (string key in listOfBehaviourIds)
                    if (conditionalBehaviours[key].InPara.Contains(chainedInPar))
                        if (!matchingBehaviorIds.Contains(key))
                            matchingBehaviorIds.Add(key);

                foreach (String dependantKey in matchingBehaviorIds)
                {
                    string parameterInfo = string.Empty;
                    string keysToCheck = EvaluateDependency(dependantKey);

                    bool bParaFound;
                    callBack.GetParameters(keysToCheck, out parameterInfo, out bParaFound);
                    if (bParaFound)
                    {
                        PopulateDataStore(parameterInfo);
                        var inputs = new object[conditionalBehaviours[dependantKey].InPara.Count + conditionalBehaviours[dependantKey].OutPara.Count];
                        string currentResource = conditionalBehaviours[dependantKey].ResourceIdentifier;
                        ExecuteDependency(ref parametersToSet, inputs, dependantKey, currentResource);
                    }

                    // A behaviour runs even when the device returns no values, using whatever the
                    // data store already holds from earlier steps.
                    if (!bParaFound)
                    {
                        var inputs = new object[conditionalBehaviours[dependantKey].InPara.Count + conditionalBehaviours[dependantKey].OutPara.Count];
                        string currentResource = conditionalBehaviours[dependantKey].ResourceIdentifier;
                        ExecuteDependency(ref parametersToSet, inputs, dependantKey, currentResource);
                    }
                }
            }

            //Look through the parametersToSet list and again look for the in parameters that
            //may be there in the new chained parameter output set
            List<string> executedChainedParameters = new List<string>();
            // parametersToSet now holds both the original and the newly chained results, and only
            // unseen entries are kept for the next round.
            string[] newChains = parametersToSet.Split(';');

            foreach (string chain in newChains)
            {
                if (!persistentChainedParameters.Contains(chain) && chain != string.Empty)
                {
                    persistentChainedParameters.Add(chain);
                    executedChainedParameters.Add(chain);
                }
            }

            //Again with the new set of chained In-Out params, call the execution list to trigger if there lies any dependencies
            //based on chained In-Out params
            listOfBehaviourIds.Clear();
            listOfBehaviourIds.AddRange(conditionalBehaviours.Keys);
            matchingBehaviorIds.Clear();
            foreach (string chainedParameter in executedChainedParameters)
            {
                string[] combo = chainedParameter.Split(':');
                string chainedInPar = combo[0].Substring(combo[0].IndexOf('.') + 1);
                foreach (string key in listOfBehaviourIds)
                    if (conditionalBehaviours[key].InPara.Contains(chainedInPar) && !matchingBehaviorIds.Contains(key))
                        matchingBehaviorIds.Add(key);

                if (matchingBehaviorIds.Count > 0)
                {
                    foreach (string dependantKey in matchingBehaviorIds)
                    {
                        // The recursion is given the whole set of new entries, and runs once for
                        // each matching behaviour.
                        ExecuteChainDependency(ref parametersToSet, executedChainedParameters);
                    }
                }
            }
            // The accumulated string includes all results from every level of chaining.
            return parametersToSet;
        }

        /// <summary>
        /// Contains functionality to execute methods/functions that the behaviour/logic requires.
        /// If the key is not empty, then it invokes the specified logic mapped to the conditional tag id.
        /// If the key is empty, then all the conditional behaviours are executed.
        /// The name of the function is stored into the Conditional Behavior dictionary that the
        /// VELTEVIK Library maintains while loading the ddxml if the function call is activated,
        /// either by a parameter change or by a explicit function call.
        /// Each function is called with a predefined Parameter-In and Parameter-Out.
        /// </summary>
        /// <param name="conditionalBehaviourId">Conditional Behaviour Id under consideration</param>
        public void ExplicitDependencyExecution(string conditionalBehaviourId)
        {
            // Nothing runs unless the device opens a transaction, which is ended once at the end.
            callBack.BeginTransaction(out beginTransaction);
            if (beginTransaction)
            {
                // A null or empty id runs every behaviour. Each behaviour gets
                // its own fetch, execution, chaining and SetParameters round.
                if (string.IsNullOrEmpty(conditionalBehaviourId))
                {
                    foreach (string key in conditionalBehaviours.Keys)
                    {
                        string parameterInfo = string.Empty;
                        string parametersToSet = string.Empty;
                        bool bParaFound = false;

                        // The request string lists only parameters that are not already in the
                        // data store, and it is replaced by the device's answer.
                        parameterInfo = EvaluateDependency(key);

                        callBack.GetParameters(parameterInfo, out parameterInfo, out bParaFound);
                        if (bParaFound)
                        {
                            //Pass on this string for populating the data store.
                            PopulateDataStore(parameterInfo);
                            var inputs = new object[conditionalBehaviours[key].InPara.Count + conditionalBehaviours[key].OutPara.Count];
                            string currentResource = conditionalBehaviours[key].ResourceIdentifier;
                            ExecuteDependency(ref parametersToSet, inputs, key, currentResource);

                            List<string> chainedParameters = new List<string>(parametersToSet.Split(';'));
                            chainedParameters.Remove(string.Empty);

                            parametersToSet = ExecuteChainDependency(ref parametersToSet, chainedParameters);

                            string parametersToBeSet = GenerateParameterUpdates(parametersToSet);
                            bool settingParametersBool;

                            callBack.SetParameters(parametersToBeSet, out settingParametersBool);

                            // if setting parameters succeeded
                            if (settingParametersBool)
                            {
                                Trace.WriteLine(Resource.CoreManager_ExplicitDependencyExecution_Hitting_End_Transaction_now_);
                                // The data store is cleared only on success, so after a failed set
                                // the next behaviour still sees the values from this one.
                                dataStore.Clear();
                                Trace.WriteLine(Resource.CoreManager_ExplicitDependencyExecution_Datastore_Cleared_);
                            }
                        }
                    }
                }
                else if (conditionalBehaviours.ContainsKey(conditionalBehaviourId))
                {
                    string parameterInfo = string.Empty;
                    string parametersToSet = string.Empty;
                    bool bParaFound = false;

                    parameterInfo = EvaluateDependency(conditionalBehaviourId);

                    callBack.GetParameters(parameterInfo, out parameterInfo, out bParaFound);
                    if (bParaFound)
                    {
                        //Pass on this string for populating the data store.
                        PopulateDataStore(parameterInfo);
                        var inputs = new object[conditionalBehaviours[conditionalBehaviourId].InPara.Count + conditionalBehaviours[conditionalBehaviourId].OutPara.Count];
                        string currentResource = conditionalBehaviours[conditionalBehaviourId].ResourceIdentifier;
                        ExecuteDependency(ref parametersToSet, inputs, conditionalBehaviourId, currentResource);

                        List<string> chainedParameters = new List<string>(parametersToSet.Split(';'));
                        chainedParameters.Remove(string.Empty);

                        parametersToSet = ExecuteChainDependency(ref parametersToSet, chainedParameters);

                        string parametersToBeSet = GenerateParameterUpdates(parametersToSet);
                        bool settingParametersBool;

                        callBack.SetParameters(parametersToBeSet, out settingParametersBool);

                        // if setting parameters succeeded
                        if (settingParametersBool)
                        {
                            Trace.WriteLine(Resource.CoreManager_ExplicitDependencyExecution_Hitting_End_Transaction_now_);
                            dataStore.Clear();
                            Trace.WriteLine(Resource.CoreManager_ExplicitDependencyExecution_Datastore_Cleared_);
                        }
                    }
                }
                callBack.EndTransaction(out endTransaction);
            }
        }

        /// <summary>
        /// Used to read the logic file in its unstructured form into the conditional behaviour dictionary
        /// </summary>
        /// <param name="xmlInParameter"></param>
        private void ExtractConditionalBehaviours(string xmlInParameter)
        {
            var doc = new XmlDocument();
            // External entities and DTDs are not resolved while loading the logic file.
            doc.XmlResolver = null;

            try
            {
                // Any exception, such as malformed XML, a missing attribute, or a duplicate
                // uniqueID in Add, ends parsing. Behaviours already added stay in the dictionary.
                doc.LoadXml(xmlInParameter);

                XmlNodeList conditionalBehaviourList = doc.GetElementsByTagName("conditionalBehavior");

                foreach (XmlNode condBehaviorNode in conditionalBehaviourList)
                {
                    var conditionalBehaviour = new ConditionalBehaviour();
                    if (condBehaviorNode.Attributes != null && condBehaviorNode.Attributes.Count > 0)
                    {
                        // A behaviour without a uniqueID or URI is skipped. A missing attribute
                        // returns null here and throws, which ends parsing.
                        if (string.IsNullOrEmpty(condBehaviorNode.Attributes["uniqueID"].Value))
                            continue;
                        conditionalBehaviour.ConditionalTagId = condBehaviorNode.Attributes["uniqueID"].Value;
                        if (string.IsNullOrEmpty(condBehaviorNode.Attributes["URI"].Value))
                            continue;
                        conditionalBehaviour.ResourceIdentifier =
                            condBehaviorNode.Attributes["URI"].Value;
                    }
                    if (condBehaviorNode.HasChildNodes)
                    {
                        foreach (XmlNode node in condBehaviorNode)
                        {
                            if (node.NodeType != XmlNodeType.Comment)
                                if (node.NodeType == XmlNodeType.Element)
                                {
                                    if ((node.Name).Equals("Trigger"))
                                    {
                                        // A Trigger with an empty method stops reading the
                                        // remaining children of this behaviour, including a
                                        // Behavior that follows it.
                                        if (string.IsNullOrEmpty(node.Attributes["method"].Value))
                                            break;
                                        conditionalBehaviour.TriggerMethod =
                                            node.Attributes["method"].Value;
                                        conditionalBehaviour.TriggerExists = true;
                                        if (node.HasChildNodes)
                                            foreach (XmlNode paraNode in node)
                                            {
                                                // Trigger parameters are read in document order
                                                // until the first one without a uniqueIDRef.
                                                if (paraNode.Attributes != null &&
                                                    paraNode.Attributes["uniqueIDRef"].Value !=
                                                    string.Empty)
                                                    conditionalBehaviour.TriggerParameters.Add(
                                                        paraNode.Attributes["uniqueIDRef"].Value);
                                                else
                                                    break;
                                            }
                                    }
                                    if ((node.Name).Equals("Behavior") && !string.IsNullOrEmpty(node.Attributes["method"].Value))
                                    {
                                        conditionalBehaviour.BehaviourMethod = node.Attributes["method"].Value;
                                        // The first pass records the call order of all parameters
                                        // without duplicates. PrepareObjectArray relies on this
                                        // order.
                                        foreach (XmlNode childNode in node)
                                        {
                                            if (childNode.NodeType != XmlNodeType.Comment)
                                                if (childNode.NodeType == XmlNodeType.Element)
                                                    if (childNode.Attributes != null &&
                                                        childNode.Attributes["uniqueIDRef"].Value !=
                                                        string.Empty &&
                                                        !(conditionalBehaviour.BehaviourParaSequence.Contains(
                                                            childNode.Attributes["uniqueIDRef"].Value)))
                                                        conditionalBehaviour.BehaviourParaSequence.Add(
                                                            childNode.Attributes["uniqueIDRef"].Value);
                                        }
                                        foreach (XmlNode paraNode in node)
                                        {
                                            if (paraNode.NodeType != XmlNodeType.Comment)
                                                if (paraNode.NodeType == XmlNodeType.Element)
                                                    if (paraNode.Attributes != null)
                                                    {
                                                        string paraName = string.Empty;
                                                        if (
                                                            paraNode.Attributes["uniqueIDRef"].Value !=
                                                            string.Empty)
                                                        {
                                                            paraName =
                                                                paraNode.Attributes["uniqueIDRef"].Value;
                                                            if (paraNode.Attributes["type"] != null)
                                                            {
                                                                string paraType =
                                                                    paraNode.Attributes["type"].Value;
                                                                if (paraType.Equals("in"))
                                                                    conditionalBehaviour.InPara.Add(paraName);
                                                                if (paraType.Equals("out"))
                                                                    conditionalBehaviour.OutPara.Add(paraName);
                                                            }
                                                            // A parameter without a type attribute counts as an
                                                            // in-parameter. Types other than "in" or "out" are
                                                            // ignored.
                                                            if (paraNode.Attributes["type"] == null)
                                                                conditionalBehaviour.InPara.Add(paraName);
                                                        }
                                                        else
                                                            break;
                                                    }
                                        }
                                    }
                                }
                        }
                    }
                    // A behaviour is kept only when it has a method and at least one in- or
                    // out-parameter.
                    if (conditionalBehaviour.BehaviourMethod != null)
                    {
                        if ((conditionalBehaviour.InPara.Count != 0) || (conditionalBehaviour.OutPara.Count != 0))
                            conditionalBehaviours.Add(conditionalBehaviour.ConditionalTagId, conditionalBehaviour);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(Resource.ExtractConditionalBehaviour_ErrorMessage, Resource.CoreManager_ExtractConditionalBehaviours_ParserError + ex.InnerException);
            }
        }

        /// <summary>
        /// Contains functionality to read the parameter information passed by the hosting device into the DDXML. The in/out information for the behaviours is also available in the passed string. Existing entries in the dictionary are replaced with the in/out parameter information passed.
        /// </summary>
        /// <param name="parameterInfo">parametes passed by the device</param>
        private void PopulateDataStore(string parameterInfo)
        {
            var doc = new XmlDocument();
            doc.XmlResolver = null;
            // Every "parameter" element must carry id, val and type attributes, or the lookup
            // throws. Existing entries for the same id are replaced, so the device's value wins
            // over earlier outputs.
            doc.LoadXml(parameterInfo);
            XmlNodeList paraList = doc.GetElementsByTagName(Resource.parameterIndicator);

            for (int i = 0; i < paraList.Count; i++)
            {
                XmlAttributeCollection paraCombination = paraList[i].Attributes;
                if (paraCombination != null && paraCombination.Count > 0)
                {
                    XmlAttributeCollection att = paraList[i].Attributes;
                    if (att != null)
                    {
                        string generalParameterId = att["id"].Value;

                        string generalParameterValue = att["val"].Value;
                        string paraType = att["type"].Value;
                        Parameter element = new Parameter { Value = generalParameterValue, Datatype = paraType };
                        if (dataStore.ContainsKey(generalParameterId))
                            dataStore.Remove(generalParameterId);
                        dataStore.Add(generalParameterId, element);
                    }
                }
            }
        }

        /// <summary>
        /// Contains functionality to evaluate the key to required evaluate the trigger parameters and in parameters of the conditional behavior.
        /// </summary>
        /// <param name="key">ConditionBehaviour Id from the collection</param>
        /// <returns></returns>
        private string EvaluateDependency(string key)
        {
            // Builds "Method.Param:" items for trigger and in-parameters not yet in the data
            // store. For example, with nothing stored, "Calc" with in P1 and P2 gives
            // "Calc.P1:Calc.P2:".
            string parameterInfo = string.Empty;
            if (conditionalBehaviours[key].TriggerParameters.Count > 0)
                foreach (string triggerParameter in conditionalBehaviours[key].TriggerParameters)
                    if (!dataStore.ContainsKey(triggerParameter) && !parameterInfo.Contains("." + triggerParameter + ":"))
                    {
                        parameterInfo = parameterInfo + conditionalBehaviours[key].BehaviourMethod + "." +
                                        triggerParameter + ":";
                    }
            // The Contains test runs on the string built so far, so a parameter already requested
            // for the trigger is not requested again.
            foreach (string inParameter in conditionalBehaviours[key].InPara)
                if (!dataStore.ContainsKey(inParameter) && !parameterInfo.Contains("." + inParameter + ":"))
                {
                    parameterInfo = parameterInfo + conditionalBehaviours[key].BehaviourMethod + "." + inParameter + ":";
                }
            return parameterInfo;
        }
    }

}
