using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Shell;

using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;

namespace RALVIDOR.Infrastructure.Services
{
    /// <summary>
    /// This is a service you can call to easily add Task list entries to the Win7 Jump list at runtime.  These tasks can be called
    /// b using command line arguments that are passed into the app via a process call.  Allows other pieces of the systembackground to call the jump
    /// lists in the background so that this effectively spawns a method within the application at any time.
    /// </summary>
    public class JumpTaskService : IJumpTaskService
    {
        private System.Collections.Generic.List<JumpTaskItem> JumpTaskItems;

        /// <summary>
        /// One mutex guards the task list. Mutexes can be entered again by the same thread, so
        /// buildJumpList can take it while addTask or deleteTask already holds it.
        /// </summary>
        private Mutex taskMux = new Mutex();
        public JumpTaskService()
        {
            JumpTaskItems = new System.Collections.Generic.List<JumpTaskItem>();
        }

        private bool buildJumpList()
        {
            bool ret = true;
            try
            {
                taskMux.WaitOne();
                JumpList jumpList = new JumpList();
                // A new jump list is linked to the app and filled from the list every time, in
                // order of position. Tasks removed from the list are then gone from the jump list
                // too.
                JumpList.SetJumpList(Application.Current, jumpList);

                //iterate the tasks and build jump lists
                foreach (JumpTaskItem item in JumpTaskItems.OrderBy(a => a.JumpTaskItemOrder))
                {
                    jumpList.JumpItems.Add(item.Task);
                }

                jumpList.Apply();
            }
            catch
            {
                ret = false;
            }
            finally
            {
                taskMux.ReleaseMutex();
            }
            return ret;
        }

        /// <summary>
        /// Adds an action to the Kiosk test list that calls the given method.
        /// 
        /// The method must contain the following method signature:  void action(String actionKey)
        /// </summary>
        /// <param name="orderPosition"></param>
        /// <param name="category"></param>
        /// <param name="title"></param>
        /// <param name="description"></param>
        /// <param name="argKey"></param>
        /// <param name="callbackParam"></param>
        /// <returns></returns>
        public bool addTask(int orderPosition, string category, string title, string description, string argKey, JumpTaskCallback callbackParam)
        {
            bool ret = true;
            try
            {
                taskMux.WaitOne();
                //See if this action exists and bail if it does
                if (JumpTaskItems.FirstOrDefault(a => a.Task.Arguments == argKey) != null)
                {
                    ret = false;
                }
                else
                {
                    //We've got a shiny new action to add to our list.  Add it and rebuild the jump list
                    JumpTaskItem newTask = new JumpTaskItem(orderPosition, callbackParam);
                    //Add the root kiosk actions
                    newTask.Task = new JumpTask
                    {
                        Title = title,
                        Description = description,
                        Arguments = argKey,
                        ApplicationPath = Assembly.GetEntryAssembly().Location,
                        IconResourcePath = Assembly.GetEntryAssembly().Location,
                        CustomCategory = category
                    };

                    JumpTaskItems.Add(newTask);

                    // The result of the rebuild is ignored. addTask reports true even if the jump
                    // list failed to apply.
                    buildJumpList();
                }
            }
            catch
            {
                ret = false;
            }
            finally
            {
                taskMux.ReleaseMutex();
            }

            return ret;
        }

        /// <summary>
        /// Remove a task from the Jump List specified by the Arguments key used to build the task. 
        /// </summary>
        /// <param name="argKey"></param>
        /// <returns></returns>
        public bool deleteTask(string argKey)
        {
            bool ret = true;
            try
            {
                taskMux.WaitOne();

                //Look through the available items for an item to delete then remove it and rebuild the list.
                JumpTaskItem toBeDeleted = JumpTaskItems.FirstOrDefault(a => a.Task.Arguments == argKey);
                if (toBeDeleted == null)
                {
                    ret = false;
                }
                else
                {
                    JumpTaskItems.Remove(toBeDeleted);
                    buildJumpList();
                }
            }
            catch
            {
                ret = false;
            }
            finally
            {
                taskMux.ReleaseMutex();
            }

            return ret;
        }

        /// <summary>
        /// Allows you to run a task using the same parameter you would pass in the TestKiosk executable
        /// 
        /// The additional arguments are optional and, if given, are passed in as a separate list to the task.  
        /// </summary>
        /// <param name="argKey"></param>
        /// <returns>TRUE if the method was found and executed, FALSE otherwise</returns>
        public bool runTask(string argKey, System.Collections.Generic.List<string> optionalAdditionalArgs = null)
        {
            bool ret = true;

            //Wait up to 5 seconds for a mutex.  If we don't get it in time, we're probably incurring an exception within the callback elsewhere.  No need to bring down the app and this is pretty failsafe.
            try
            {
                // The wait lasts at most 5 seconds. On a timeout the task is skipped and the
                // method still returns true.
                if (taskMux.WaitOne(5000))
                {
                    JumpTaskItem toBeRun = JumpTaskItems.FirstOrDefault(a => a.Task.Arguments == argKey);
                    if (toBeRun == null)
                    {
                        ret = false;
                    }
                    else
                    {
                        //We found it.  Call the callback defined by the task and we're done!
                        toBeRun.JumpTaskItemCallback(optionalAdditionalArgs);
                    }

                    taskMux.ReleaseMutex();
                }
            }
            catch
            {
                // This runs only if the mutex was taken. If the exception came from WaitOne
                // itself, releasing here throws again.
                taskMux.ReleaseMutex();     // still need to release it since we obtained the mutex.
                ret = false;
            }

            return ret;
        }

        public void jumpTaskHandler(System.Collections.Generic.List<string> args)
        {
            //Double check that there are elements.  1 element is the method name itself.  
            if (args == null || args.Count <= 1)
            {
                return;
            }

            //If there is only one index, there are no additional arguments and we send null
            if (args.Count == 2)
            {
                runTask(args[1]);
            }
            else
            {
                // With more than one word, the first word after the method name is taken as the key.
                // The words after it are passed as extra arguments.
                string actionName = args[1];  //the word after the method name is the action name
                runTask(actionName, args.Skip(2).ToList());
            }
        }
    }
}
