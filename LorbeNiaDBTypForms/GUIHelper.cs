/*
 * Fills WinForms TreeViews with database objects. FillTreeRoot clears the tree and adds fixed
 * category roots in a set order: Tables, Views, Stored Procedures, Functions, Triggers, and
 * Schemas in scripting mode. The FillTree overloads then add each object under the root at the
 * matching position, Nodes[0] to Nodes[5], so the roots must be built first and keep that order.
 * In compared views, CheckViewFilter decides which top-level objects appear, and FormatTreeNode
 * colours nodes by their comparison state. CleanDeletedColumns builds a table copy that keeps only
 * the columns that took part in the comparison.
 */
using System;
using MideNor;
using System.Windows.Forms;
using Common;
using System.Data.SqlClient;
using System.Drawing;
using VALRETECControls;

namespace LorbeNia.DBTyp.Forms
{
    /// <summary>
    /// Holds only static helpers and no fields, so all state lives in the TreeView and the schema
    /// objects passed in.
    /// </summary>
    public class GUIHelper
    {

        /// <summary>
        /// Creates a TreeView from a populated DataBaseSchema - Adds Scripting checkboxes to tables.
        /// </summary>
        /// <param name="tree">Supplied Tree</param>
        /// <param name="db">DataBase to be displayed in the TreeView</param>
        public static void FillTree(TreeView tree, DatabaseSchema db,bool bCompared,ViewFilter viewFilter,bool extendedView, Common.ScriptMode comparisonMode)
        {
            // Clears the tree and rebuilds the roots, so each call replaces earlier content. Every
            // positional Nodes[n] below depends on the order in which the roots are added there.
            FillTreeRoot(tree, comparisonMode);
            
            // These node variables are reused across all the loops; each is reassigned before use,
            // so no value carries over from one object to the next.
            TreeNode tablenode = null, columnnode = null, colnode = null, constrnode = null, constrItem = null, constr_colnode = null, indexnode = null, index_keynode = null;
            string column;
            TreeNode schemaNode;

            // Iterate over the tables in the database
            foreach (Table t in db.Tables)
            {
               // NotCompared objects are skipped in every mode. When bCompared is false the view
               // filter is not consulted, so every other state is shown.
               if(t.Compared != Common.ComparedEnum.NotCompared ) // Don't add non comparable objects
               {
                if (!bCompared || CheckViewFilter(t, viewFilter)) //`if compared treeview then use ViewFilter
                {
                    tablenode = null;
                    // On SQL Server the label is schema-qualified in brackets: schema dbo and
                    // table Orders give "[dbo].[Orders]". Other server types show the bare name.
                    if (db.ConnectionInfo.serverType != DBServerType.SQLServer)
                    {
                        tablenode = new TreeNode(t.Name);
                    }
                    else
                    {
                        tablenode = new TreeNode("[" + t.Schema + "].[" + t.Name + "]");
                    }

                    // Add  extra meta-data tag
                    tablenode.Tag = t;

                    // The checkbox starts from the object's Compare flag; nothing here writes the
                    // check state back to the object.
                    if (t.Compare)
                        tablenode.Checked = true;
                    else
                        tablenode.Checked = false;

                    tablenode.ImageIndex = (int)Common.Images.TableIcon;
                    tablenode.SelectedImageIndex = tablenode.ImageIndex;
                    // Colour is applied only in compared views; otherwise the node keeps the
                    // TreeView's default ForeColor.
                    if (bCompared)
                        FormatTreeNode(tablenode, t);


                    // The Columns folder is added even when no column qualifies, so a table whose
                    // columns are all NotCompared shows an empty folder.
                    columnnode = new TreeNode("Columns");
                    columnnode.SelectedImageIndex = columnnode.ImageIndex = (int)Common.Images.ColumnsRoot;
                    foreach (Column c in t.Columns)
                    {   if(c.Compared != Common.ComparedEnum.NotCompared) // Don't add non comparable objects
                    {
                        // Columns are filtered only on NotCompared and never on the view filter.
                        // An Equal column inside a Modified table therefore still appears when
                        // Equal objects are hidden.
                        colnode = new TreeNode(c.DisplayDescription);
                        colnode.Tag = c;
                        colnode.Checked = c.Compare;
                        colnode.SelectedImageIndex = colnode.ImageIndex = (int)Common.Images.ColumnIcon;
                        if (bCompared)
                            FormatTreeNode(colnode, c);
                        columnnode.Nodes.Add(colnode);
                    }
                    }
                    tablenode.Nodes.Add(columnnode);

                    //  Add an extended view if required
                    if (extendedView)
                    {
                        // Add constraints
                        constrnode = new TreeNode("Constraints");
                        // The Constraints and Indexes folders are built only when extendedView is
                        // true. Without it a table has just its Columns child.
                        constrnode.ImageIndex = constrnode.SelectedImageIndex = (int)Common.Images.ConstraintsRoot; ;
                        foreach (Constraint constr in t.Constraints)
                        {
                            if (constr.Compared != Common.ComparedEnum.NotCompared) // Don't add non comparable objects
                            {
                                constrItem = new TreeNode(constr.Name);
                                constrItem.ImageIndex = constrItem.SelectedImageIndex = (int)Common.Images.ConstraintsRoot;
                                // colIndex pairs the nth constraint column with the nth entry of
                                // ReferencedColumns for foreign keys. It is incremented at the end
                                // of each column pass.
                                int colIndex = 0;
                                constrItem.Tag = constr;
                                constrItem.Checked = constr.Compare;
                                foreach (ConstraintColumn cc in constr.Columns)
                                {
                                    // The label defaults to the column name; the switch below
                                    // replaces or extends it for some constraint types.
                                    column = cc.Name;
                                    switch (constr.Type)
                                    {
                                        case ConstraintType.FOREIGN_KEY:
                                            // A foreign key column CustomerId referencing
                                            // Customers.Id gives the label
                                            // "CustomerId-Customers.Id". ReferencedColumns must
                                            // hold at least as many entries as the constraint has
                                            // columns.
                                            column = column + "-" + constr.ReferencedTableName + "." + constr.ReferencedColumns[colIndex];
                                            break;

                                        case ConstraintType.CHECK:
                                            // For CHECK constraints the label is the clause text
                                            // alone, and the column name is dropped.
                                            column = cc.CheckClause;
                                            // The parent's image is set inside the per-column
                                            // loop, so a constraint with no columns keeps the
                                            // ConstraintsRoot image set just above.
                                            constrItem.ImageIndex = constrItem.SelectedImageIndex = (int)Common.Images.CheckConstraint;

                                            break;

                                        case ConstraintType.DEFAULT:
                                            // A DEFAULT on column Status with clause "(0)" is
                                            // labelled "Status = (0)".
                                            column = column + " = " + cc.CheckClause;
                                            constrItem.ImageIndex = constrItem.SelectedImageIndex = (int)Common.Images.DefaultConstraint;
                                            break;

                                        case ConstraintType.PRIMARY_KEY:
                                            constrItem.ImageIndex = constrItem.SelectedImageIndex = (int)Common.Images.PrimaryKeyConstraint;
                                            break;
                                    }

                                    constr_colnode = new TreeNode(column);
                                    // This second switch sets only the child's icon. FOREIGN_KEY
                                    // and any unlisted type fall through to ConstraintsIcon.
                                    switch (constr.Type)
                                    {
                                        case ConstraintType.DEFAULT:
                                            constr_colnode.ImageIndex = constr_colnode.SelectedImageIndex = (int)Common.Images.ForeignKeyConstraint;
                                            break;
                                        case ConstraintType.PRIMARY_KEY:
                                            constr_colnode.ImageIndex = constr_colnode.SelectedImageIndex = (int)Common.Images.PrimaryKeyColumn;
                                            break;
                                        case ConstraintType.UNIQUE:
                                        case ConstraintType.CHECK:
                                            constr_colnode.ImageIndex = constr_colnode.SelectedImageIndex = (int)Common.Images.ForeignKeyConstraint;
                                            break;
                                        default:
                                            constr_colnode.ImageIndex = constr_colnode.SelectedImageIndex = (int)Common.Images.ConstraintsIcon;
                                            break;

                                    }

                                    // A child's checkbox copies its constraint's state once, when
                                    // it is built. Later changes to the parent are not propagated
                                    // here.
                                    constr_colnode.Checked = constrItem.Checked;
                                    if (bCompared)
                                        FormatTreeNode(constr_colnode, cc);
                                    constrItem.Nodes.Add(constr_colnode);
                                    colIndex++;
                                }
                                // The constraint item is coloured after its children are added;
                                // FormatTreeNode only changes ForeColor, so the order does not
                                // affect the children.
                                if (bCompared)
                                    FormatTreeNode(constrItem, constr);
                                constrnode.Nodes.Add(constrItem);
                            }
                        }
                        tablenode.Nodes.Add(constrnode);

                        // Add the indexes

                        indexnode = new TreeNode("Indexes");
                        // Indexes pass the same NotCompared test as columns. Neither the Indexes
                        // folder nor its items get an image index, so they show the TreeView's
                        // default image.
                        foreach (Index index in t.Indexes)
                        {
                            if (index.Compared != Common.ComparedEnum.NotCompared) // Don't add non comparable objects
                            {
                                // Index items take their label from DisplayDescription and start
                                // with the checkbox state of the index's Compare flag.
                                TreeNode indexItem = new TreeNode(index.DisplayDescription);
                                indexItem.Checked = index.Compare;

                                // Index keys are not filtered on their comparison state. They get
                                // no Tag, so handlers can only reach them through the parent's
                                // Tag.
                                foreach (IndexKey ik in index.IndexKeys)
                                {
                                    index_keynode = new TreeNode(ik.Name);
                                    index_keynode.Checked = indexItem.Checked;
                                    if (bCompared)
                                        FormatTreeNode(index_keynode, ik);
                                    indexItem.Nodes.Add(index_keynode);
                                }
                                // The Tag is set after the key children are built; nothing in
                                // between reads it.
                                indexItem.Tag = index;
                                if (bCompared)
                                    FormatTreeNode(indexItem, index);
                                indexnode.Nodes.Add(indexItem);
                            }
                        }
                        tablenode.Nodes.Add(indexnode);


                    }
                    // The table and all its sub-folders are attached under the Tables root only
                    // once fully built.
                    tree.Nodes[0].Nodes.Add(tablenode);
                }
               }
            }

            // Iterate over the views
            foreach (Common.View v in db.Views)
            {
                // Views follow the table rules but get no child nodes, and they go under the Views
                // root at position 1.
                if (v.Compared != Common.ComparedEnum.NotCompared){ // Don't add non comparable objects
                   if(!bCompared || CheckViewFilter(v,viewFilter)) //`if compared treeview then use ViewFilter
                   {
                       if (db.ConnectionInfo.serverType != DBServerType.SQLServer)
                       {
                           tablenode = new TreeNode(v.Name);
                       }
                       else
                       {
                           tablenode = new TreeNode("[" + v.Schema + "].[" + v.Name + "]");
                       }

                        if (v.Compare)
                            tablenode.Checked = true;
                        else
                            tablenode.Checked = false;
                        if (bCompared)
                            FormatTreeNode(tablenode, v);
                        // The icon is set after colouring; FormatTreeNode touches only ForeColor,
                        // so this order is harmless.
                        tablenode.SelectedImageIndex = tablenode.ImageIndex = (int)Common.Images.ViewIcon;
                        tablenode.Tag = v;
                        tree.Nodes[1].Nodes.Add(tablenode);
                    }
                }
            }

            // Iterate over the SPROCs
            foreach (StoredProcedure sp in db.StoredProcedures)
            {
                if (sp.Compared != Common.ComparedEnum.NotCompared){ // Don't add non comparable objects
                if(!bCompared || CheckViewFilter(sp,viewFilter)) //`if compared treeview then use ViewFilter
                {
                    // Stored procedures use the same naming and check rules and go under root
                    // position 2.
                    tablenode = null;
                    if (db.ConnectionInfo.serverType != DBServerType.SQLServer)
                    {
                        tablenode = new TreeNode(sp.Name);
                    }
                    else
                    {
                        tablenode = new TreeNode("[" + sp.Schema + "].[" + sp.Name + "]");
                    }

                    if (sp.Compare)
                        tablenode.Checked = true;
                    else
                        tablenode.Checked = false;

                    tablenode.ImageIndex = (int)Common.Images.StoredProceduresIcon;
                    tablenode.SelectedImageIndex = tablenode.ImageIndex;
                    tablenode.Tag = sp;
                    if (bCompared)
                        FormatTreeNode(tablenode, sp);
                    tree.Nodes[2].Nodes.Add(tablenode);
                }
               }
            }

            // Functions use the same rules and go under root position 3.
            foreach (Common.Function function in db.Functions)
            {
                if (function.Compared != Common.ComparedEnum.NotCompared){ // Don't add non comparable objects
                if(!bCompared || CheckViewFilter(function,viewFilter)) //`if compared treeview then use ViewFilter
                {
                    tablenode = null;
                    if (db.ConnectionInfo.serverType != DBServerType.SQLServer)
                    {
                        tablenode = new TreeNode(function.Name);
                    }
                    else
                    {
                        tablenode = new TreeNode("[" + function.Schema + "].[" + function.Name + "]");
                    }

                    if (function.Compare)
                        tablenode.Checked = true;
                    else
                        tablenode.Checked = false;

                    tablenode.ImageIndex = (int)Common.Images.FunctionIcon;
                    tablenode.SelectedImageIndex = tablenode.ImageIndex;
                    tablenode.Tag = function;
                    if (bCompared)
                        FormatTreeNode(tablenode, function);
                    tree.Nodes[3].Nodes.Add(tablenode);
                }
                }
            }

            // Iterate over the triggers
            foreach (Trigger t in db.Triggers)
            {
                // Triggers go under root position 4, and their label names the table they belong
                // to.
                if (t.Compared != Common.ComparedEnum.NotCompared){ // Don't add non comparable objects
                if(!bCompared || CheckViewFilter(t,viewFilter)) //`if compared treeview then use ViewFilter
                {
                tablenode = null;
                if (db.ConnectionInfo.serverType != DBServerType.SQLServer)
                {
                    // Trigger trg on table Orders gives "trg  - on Orders", with two spaces. On
                    // SQL Server it gives "trg  - on [dbo].[Orders]", where only the table part is
                    // schema-qualified. Without a table name, just the trigger name is shown.
                    if (!string.IsNullOrEmpty(t.TableName))
                        tablenode = new TreeNode(t.Name + "  - on " + t.TableName);
                    else
                        tablenode = new TreeNode(t.Name);
                }
                else
                {
                    if (!string.IsNullOrEmpty(t.TableName))
                        tablenode = new TreeNode(t.Name + "  - on " + "[" + t.Schema + "].[" + t.TableName + "]");
                    else
                        tablenode = new TreeNode(t.Name);
                }

                if (t.Compare)
                    tablenode.Checked = true;
                else
                    tablenode.Checked = false;
                if (bCompared)
                    FormatTreeNode(tablenode, t);

                tablenode.SelectedImageIndex = tablenode.ImageIndex = (int)Common.Images.TriggerIcon;
                tablenode.Tag = t;
                tree.Nodes[4].Nodes.Add(tablenode);
                }
                }
            }

            // Iterate over the SCHEMAS
            if (comparisonMode == Common.ScriptMode.Scripting)
            {
                // Schemas are added only in Scripting mode, which is the only mode in which
                // FillTreeRoot creates root position 5. Adding them in another mode would make
                // Nodes[5] throw ArgumentOutOfRangeException.
                foreach (Common.Schema sql_schema in db.Schemes)
                {
                    if (sql_schema.Compared != Common.ComparedEnum.NotCompared)
                    { // Don't add non comparable objects
                        if (!bCompared || CheckViewFilter(sql_schema, viewFilter)) //`if compared treeview then use ViewFilter
                        {
                            schemaNode = null;


                            // Schema names are bracketed whatever the server type, unlike the
                            // other object kinds.
                            schemaNode = new TreeNode("[" + sql_schema.Name + "]");



                            if (sql_schema.Compare)
                                schemaNode.Checked = true;
                            else
                                schemaNode.Checked = false;

                            if (bCompared)
                                FormatTreeNode(schemaNode, sql_schema);

                            // Schema nodes reuse the trigger icon, the same one FillTreeRoot gives
                            // the Schemas root.
                            schemaNode.SelectedImageIndex = schemaNode.ImageIndex = (int)Common.Images.TriggerIcon;
                            schemaNode.Tag = sql_schema;
                            tree.Nodes[5].Nodes.Add(schemaNode);

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates a TreeView from a DependencyLookup.
        /// </summary>
        /// <param name="tree">Supplied Tree</param>
        /// <param name="dep">Dependencies to be displayed in the TreeView</param>
        public static void FillTree(TreeView tree, DependencyLookup dep)
        {
            // The dependency tree is read-only: checkboxes are turned off, and nodes are neither
            // filtered nor coloured.
            tree.CheckBoxes = false;
            // The parameterless root builder uses the Scripting layout, so an empty Schemas root
            // also appears in the dependency tree.
            FillTreeRoot(tree);
            
            // Add all the tables contained in the dependency 
            TreeNode t;
            // A null collection is skipped, leaving its root empty. Labels are always bare names,
            // with no schema qualification.
            if (dep.Tables != null)
                foreach (Table table in dep.Tables)
                {
                    t = new TreeNode(table.Name);
                    t.SelectedImageIndex = t.ImageIndex = (int)Common.Images.TableIcon;
                    t.Tag = table;
                    tree.Nodes[0].Nodes.Add(t);
                }

            // Add all the views contained in the dependency 
            TreeNode v;
            if (dep.Views != null)
                foreach (Common.View view in dep.Views)
                {
                    v = new TreeNode(view.Name);
                    v.SelectedImageIndex = v.ImageIndex = (int)Common.Images.ViewIcon;
                    v.Tag = view;
                    tree.Nodes[1].Nodes.Add(v);
                }

            // Add all the stored procedures contained in the dependency 
            TreeNode sp;
            if (dep.StoredProcedures != null)
                foreach (StoredProcedure proc in dep.StoredProcedures)
                {
                    sp = new TreeNode(proc.Name);
                    sp.SelectedImageIndex = sp.ImageIndex = (int)Common.Images.StoredProceduresIcon;
                    sp.Tag = proc;
                    tree.Nodes[2].Nodes.Add(sp);
                }

            TreeNode fn;
            // Only four categories are filled, so the Triggers and Schemas roots stay empty here.
            if (dep.Function != null)
                foreach (Common.Function func in dep.Function)
                {
                    fn = new TreeNode(func.Name);
                    fn.SelectedImageIndex = fn.ImageIndex = (int)Common.Images.FunctionIcon;
                    fn.Tag = func ;
                    tree.Nodes[3].Nodes.Add(fn);
                }

            // Every root is expanded so that all dependencies are visible at once.
            tree.ExpandAll();
        }

        /// <summary>
        /// Determines whether or not the SQLObject is displayed based on the settings
        /// in the provided viewFilter e.g. Should "Different" views be displayed? 
        /// </summary>
        /// <param name="obj">SQLObject in question</param>
        /// <param name="viewFilter">Filter defining the status of each object to be displayed.</param>
        /// <returns></returns>
        protected static bool CheckViewFilter(SQLObject obj, ViewFilter viewFilter)
        {
            // Only New, Modified and Equal objects can pass, each gated by its own flag; for
            // example, a Modified object is hidden when viewDiff is false. Deleted, DoNotCompare
            // and any other state return false, so such top-level objects never appear in a
            // compared tree.
            bool retVal = false;
            if ((obj.Compared == ComparedEnum.New && viewFilter.viewAdded) ||
                (obj.Compared == ComparedEnum.Modified && viewFilter.viewDiff) ||
                (obj.Compared == ComparedEnum.Equal && viewFilter.viewEqual))
                retVal = true;

            return retVal;
        }

        /// <summary>
        /// Create the empty tree structure for the TreeViews.
        /// </summary>
        /// <param name="tree">TreeView to fill</param>
        /// <param name="comparisonMode">DB compare or Script</param>
        public static void FillTreeRoot(TreeView tree, Common.ScriptMode comparisonMode)
        {
        TreeNode rootnode;

        // Clearing first makes the root order below match the positional indexes FillTree relies
        // on: 0 Tables, 1 Views, 2 Stored Procedures, 3 Functions, 4 Triggers, 5 Schemas.
        tree.Nodes.Clear();

        // Create the tables root node.
        rootnode = new TreeNode("Tables");
        // Each root starts checked, whatever the state of the objects later added under it.
        rootnode.Checked = true;
        rootnode.ImageIndex = (int)Common.Images.TableIcon;
        rootnode.SelectedImageIndex = (int)Common.Images.TableIcon;
        tree.Nodes.Add(rootnode);

        // Create the views root node.
        rootnode = new TreeNode("Views");
        rootnode.ImageIndex = (int)Common.Images.ViewIcon;
        rootnode.Checked = true;
        rootnode.SelectedImageIndex = (int)Common.Images.ViewIcon;
        tree.Nodes.Add(rootnode);

        // Create the sprocs root node.
        rootnode = new TreeNode("Stored Procedures");
        rootnode.SelectedImageIndex = (int)Common.Images.StoredProceduresIcon;
        rootnode.Checked = true;
        rootnode.ImageIndex = (int)Common.Images.StoredProceduresIcon;
        tree.Nodes.Add(rootnode);

        // Create the functions root node.
        rootnode = new TreeNode("Functions");
        rootnode.SelectedImageIndex = (int)Common.Images.FunctionIcon;
        rootnode.Checked = true;
        rootnode.ImageIndex = (int)Common.Images.FunctionIcon;
        tree.Nodes.Add(rootnode);

        // Create the Trigger root node.
        rootnode = new TreeNode("Triggers");
        rootnode.SelectedImageIndex = (int)Common.Images.TriggerIcon;
        rootnode.Checked = true;
        rootnode.ImageIndex = (int)Common.Images.TriggerIcon;
        tree.Nodes.Add(rootnode);

        // Create the schema root node.
        if (comparisonMode == ScriptMode.Scripting)
        {

            // The Schemas root exists only in Scripting mode, so callers in other modes must not
            // index Nodes[5].
            rootnode = new TreeNode("Schemas");
            rootnode.SelectedImageIndex = (int)Common.Images.TriggerIcon;
            rootnode.Checked = true;
            rootnode.ImageIndex = (int)Common.Images.TriggerIcon;
            tree.Nodes.Add(rootnode);
        }
        }

        /// <summary>
        /// Create the empty tree structure for the TreeViews.
        /// </summary>
        /// <param name="tree">TreeView to fill</param>
        public static void FillTreeRoot(TreeView tree)
        {
            // Delegates with Scripting mode, so the result always includes the Schemas root.
            FillTreeRoot(tree, ScriptMode.Scripting);
        }

        /// <summary>
        /// The object must be a SQLObject, or the cast throws InvalidCastException. New turns red,
        /// Modified blue, and Deleted or DoNotCompare silver; Equal and any other state leave
        /// ForeColor unchanged. Each branch returns at once, so the first match decides.
        /// </summary>
        protected static void FormatTreeNode(TreeNode _node, object _obj)
            {
                SQLObject obj = (SQLObject)_obj;
            if (obj.Compared == Common.ComparedEnum.New)
            {
                _node.ForeColor = Color.Red;
                return;
            }

            if (obj.Compared == Common.ComparedEnum.Modified)
            {
                _node.ForeColor = Color.Blue;
                return;
            }

            if (obj.Compared == Common.ComparedEnum.Deleted || obj.Compared == Common.ComparedEnum.DoNotCompare)
            {
                _node.ForeColor = Color.Silver;
                return;
            }

            if (obj.Compared == Common.ComparedEnum.NotCompared)
            {
                _node.ForeColor = Color.Gray;
                return;
            }
        }

        /// <summary>
        /// Copies a table, leaving out the columns that were not compared.
        /// </summary>
        /// <param name="sqlTable">Supplied table used for table structure the script will be constructed from</param>
        /// <returns></returns>
        internal static Table CleanDeletedColumns(Table sqlTable)
        {
            // Copy the table definition without columns.
            Table rt = new Table(sqlTable.Name, sqlTable.Compared);
            // Constraints and Indexes are taken over without the NotCompared filtering that is
            // applied to the columns.
            rt.Constraints = sqlTable.Constraints;
            rt.Indexes = sqlTable.Indexes;

            //Copy the columns except for columns that were not compared
            foreach (var col in sqlTable.Columns)
            {
                // Columns keep their original order; for example, columns A (Equal), B
                // (NotCompared) and C (New) become A and C.
                if(col.Compared != Common.ComparedEnum.NotCompared)
                    rt.Columns.Add(col);
            }

            // The returned table is built from the name and comparison state passed to the
            // constructor plus the properties assigned here; nothing else from the source table is
            // set.
            return rt;
        }
    }
}
