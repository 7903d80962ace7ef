/*
 * Manages the rows of the SQLite project table through a grid, with buttons to create, rename,
 * copy and delete a project, and a button column that opens one. The grid is bound to
 * dtProjectList, which is rebuilt from a select of every project row with id>0 after each change.
 * A single hidden panel (groupBox1) handles both creating and renaming, and modifyId tells
 * btnSave_Click which one to do: 0 means insert, above 0 means update that id. The database helper
 * and the language setting both come from the main form passed to the constructor, and opening a
 * project hands its id back to that form.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;


using Lu.Util;
using DAS_Models;

using DAS_Main.Helper;

namespace DAS_Main
{
    public partial class frmProjectManager : Form
    {

        /// <summary>
        /// The constructor overwrites this with the form passed in, before any event handler can
        /// run, so the handlers always work against the caller's main form.
        /// </summary>
        frmMain mainForm = new frmMain();
        /// <summary>
        /// Shared with the main form through its sqlHelper, so this form reads and writes the same
        /// database as the rest of the program.
        /// </summary>
        SQLiteHelper db = null;

        /// <summary>
        /// The current bound table, replaced by every refresh. btnDelete_Click counts its rows to
        /// decide whether the selected project is the last one.
        /// </summary>
        public DataTable dtProjectList = new DataTable();

        /// <summary>
        /// Mode flag for the edit panel. btnNew_Click sets it to 0 (insert) and btnModify_Click
        /// sets it to the selected row id (update), and btnSave_Click branches on it.
        /// </summary>
        public int modifyId=0;

        //词典
        Dictionary<string, string> languageDictList = new Dictionary<string, string>();

        public frmProjectManager(frmMain frm)
        {
            InitializeComponent();
            mainForm = frm;
            // Assigned after InitializeComponent and before Load, so every handler that queries
            // the database sees the main form's helper.
            db = mainForm.sqlHelper;
        }

        private void frmProjectManager_Load(object sender, EventArgs e)
        {
            // The language code picks the translated control texts and the dictionary that every
            // later message and header lookup reads from.
            string lang = mainForm.configHelper.Config.DefaultLanguage;
            MultiLanguageUtil.SetTextContentForAllControls(this, lang);


            //获取语言文字
            languageDictList = MultiLanguageUtil.ReadXMLTextList(this, lang);


            // Columns are matched to headers by position. The translated header text must hold
            // exactly these seven names, comma separated, in this order. Fewer entries make
            // reservedTexts[j] throw.
            string[] reservedColumns =new string[] { "project_name", "batch_number", "serial_number", "auto_increment", "repeat_count",
                 "update_time", "op_open" };
            // The second argument is the fallback used when the dictionary has no entry for the
            // key. Its seven comma-separated names line up with reservedColumns in the same order.
            string[] reservedTexts = MultiLanguageUtil.GetDicText(languageDictList, "ProjectDataGridColumns", "项目名称,批次编号,起始序号,自增量,重复测试次数,修改时间,打开项目")
                .Split(',');
            // The columns are adjusted after binding, so the loop also reaches any columns that
            // the binding added to the grid.
            dtProjectList = GetProjectDataList();
            dgProjectList.DataSource = dtProjectList;
            for (int i = 0; i < dgProjectList.Columns.Count; i++)
            {
                DataGridViewColumn col= dgProjectList.Columns[i];
                 
                
             
                // Stays false unless the column's Name matches one of reservedColumns.
                bool show = false;
                for (int j = 0; j < reservedColumns.Length; j++)
                {
                    if (col.Name == reservedColumns[j])
                    {
                        show = true;
                        
                        // The header is taken by index, so reservedColumns[2] ("serial_number")
                        // gets the third translated name.
                        col.HeaderText = reservedTexts[j];
                    }
                }
                // The id column is not in reservedColumns, so it ends up hidden. Its cell values
                // can still be read, and the button handlers below read a row's id from them.
                if(col.Name== "id")
                {
                    col.Width = 50;
                }
                
                
                if (col.Name == "op_open")
                {
                    // Keeps the open button in place when the grid scrolls sideways.
                    col.Frozen = true;
                    // op_open has no DataPropertyName, so its cells hold no bound value, and
                    // NullValue is the text each button shows.
                    col.DefaultCellStyle.NullValue = MultiLanguageUtil.GetDicText(languageDictList, "ProjectDataGridColumns_op_open_Text", "打开");
                }
                // Only columns named in reservedColumns are shown, so any other grid column is hidden
                // even if the designer makes it visible.
                col.Visible = show;

                 
            }
        }
         

        /// <summary>
        /// 数据表绑定数据
        /// </summary>
        private DataTable GetProjectDataList()
        {

            // The id>0 filter is the same one refreshDataGridView uses, so the first load and
            // every later refresh list the same rows.
            var list = Project.ConvertToModelList(db.Select("project", "*", "id>0"));
            // Turns the model list back into a DataTable so that the designer columns can bind to
            // it through their DataPropertyName.
            return list.ToDataTable((Project d) => new object[] { list });
            
            

        }

        /// <summary>
        /// Opens the edit panel in insert mode with an empty name, and btnSave_Click then performs
        /// the insert.
        /// </summary>
        private void btnNew_Click(object sender, EventArgs e)
        {
            groupBox1.Visible = true;
            groupBox1.Text = MultiLanguageUtil.GetDicText(languageDictList, "AddnewText", "新建");
            modifyId = 0;
            txtProjectName.Text = "";
        }

        private void btnModify_Click(object sender, EventArgs e)
        {
            // SelectedRows[0] is read below, so an empty selection has to be stopped here.
            if (dgProjectList.SelectedRows.Count == 0)
            {
                CustomMessageBox.Show( MultiLanguageUtil.GetDicText(languageDictList, "btnModify_Click_Msg1", "请选择编辑的行")
                            , MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息")
                            , MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                return;
            }
            // The id comes from the hidden id cell. A value of 0 or below is treated the same as
            // having no selection.
            int id = Lu.Util.Ext.ToInt(dgProjectList.SelectedRows[0].Cells["id"].Value);
            if (id <= 0)
            {
                CustomMessageBox.Show( MultiLanguageUtil.GetDicText(languageDictList, "btnModify_Click_Msg1", "请选择编辑的行")
                            , MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息")
                            , MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                return;
            }
            // Recorded before the lookup, so btnSave_Click will update this id.
            modifyId = id;

            groupBox1.Visible = true;
            groupBox1.Text = MultiLanguageUtil.GetDicText(languageDictList, "EditText", "编辑");
            // Fetches the row again from the database so the name box shows the stored name rather
            // than the grid text.
            var model = db.GetSingle<Project>("project", "*", string.Format("id={0}", id));

            if (Lu.Util.Ext.IsEmpty(model))
            {
                CustomMessageBox.Show(MultiLanguageUtil.GetDicText(languageDictList, "btnModify_Click_Msg2", "数据库中没有这个设备"), MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"), MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                return;
            }
            else
                txtProjectName.Text = model.project_name;
        }

        /// <summary>
        /// Duplicates the selected project as a new project row, then copies each of its
        /// project_config rows under the new id. Collected data is not copied, and the collection
        /// counters start again at 0.
        /// </summary>
        private void btnCopy_Click(object sender, EventArgs e)
        {
            if (dgProjectList.SelectedRows.Count == 0)
            {
                CustomMessageBox.Show( MultiLanguageUtil.GetDicText(languageDictList, "btnCopy_Click_Msg1", "请选择复制的行")
                   , MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息")
                   , MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                return;
            }

            int copy_project_id = Lu.Util.Ext.ToInt(dgProjectList.SelectedRows[0].Cells["id"].Value);
            if (copy_project_id <= 0)
            {
                CustomMessageBox.Show( MultiLanguageUtil.GetDicText(languageDictList, "btnCopy_Click_Msg1", "请选择复制的行")
                   , MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息")
                   , MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                return;
            }
            // The source row is read from the database, and its values feed both the new project
            // and the config copy below.
            var copy_model = db.GetSingle<Project>("project", "*", string.Format("id={0}", copy_project_id));

            if (Lu.Util.Ext.IsEmpty(copy_model))
            {
                CustomMessageBox.Show(MultiLanguageUtil.GetDicText(languageDictList, "btnModify_Click_Msg2", "数据库中没有这个设备"), MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"), MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                return;
            }


            //添加到新项
            Project model = new Project();
            // The suffix is appended to the source name, so "P1" becomes "P1_副本". The same
            // expression is written into the insert dictionary.
            model.project_name = copy_model.project_name + "_副本";
            model.batch_number = copy_model.batch_number;
            model.serial_number = copy_model.serial_number;
            model.auto_increment = copy_model.auto_increment;
            model.repeat_count = copy_model.repeat_count;
            // The copy starts with no collected samples. Only the naming and numbering settings
            // are carried over.
            model.collection_total = 0;
            model.collection_serial_number = 0;
            model.create_time = System.DateTime.Now;
            model.update_time = System.DateTime.Now;

            try
            {
                // These columns are the ones actually written. They mirror the model fields set
                // above, and the timestamps are formatted as "yyyy-MM-dd HH:mm:ss" text.
                var dic = new Dictionary<string, object>();
                dic.Add("project_name", copy_model.project_name + "_副本");
                dic.Add("batch_number", copy_model.batch_number);
                dic.Add("serial_number", copy_model.serial_number);
                dic.Add("auto_increment", copy_model.auto_increment);
                dic.Add("repeat_count", copy_model.repeat_count);
                dic.Add("collection_total", 0);
                dic.Add("collection_serial_number", 0);
                dic.Add("create_time", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                dic.Add("update_time", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                // The value returned by Insert is taken as the new project's id. Each copied
                // config row is attached to that id below.
                model.id = db.Insert("project", dic);

                // The grid is refreshed before the configs are copied, so the new project appears
                // even if a later config insert fails.
                dtProjectList = GetProjectDataList();
                dgProjectList.DataSource = dtProjectList;
                
            }
            catch (Exception ex)
            {
                // Returning here skips the config copy, because there is no new project id to
                // attach the configs to.
                CustomMessageBox.Show(ex.Message, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"), MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                return;
            }


            //拷贝数据
            var project_config_list = ProjectConfig.ConvertToModelList(db.Select("project_config", "*", string.Format("project_id={0}", copy_project_id), "config_type asc"));
            // The configs are read with config_type ascending, so they are inserted in that order.
            // Each one gets the new project id and fresh timestamps, while keeping its title and
            // type.
            foreach (ProjectConfig p in project_config_list)
            {
                // This is a separate model type from ProjectConfig. Point values are moved across
                // by property name, not by type.
                var pconfig = new zm_project_config();
                pconfig.project_id = model.id;
                pconfig.title = p.title;
                pconfig.config_type = p.config_type;
                pconfig.create_time = System.DateTime.Now;
                pconfig.update_time = System.DateTime.Now;


                // Only config types 2 through 5 have their point values copied. For any other
                // type, the point properties keep the defaults of a new zm_project_config.
                if (p.config_type >= 2 && p.config_type <= 5)//是多点的配置，进行排序赋值才对
                {
                    // Walks point1 to point64. A name that the source type does not declare is
                    // skipped.
                    for (int j = 1; j <= 64; j++)
                    {
                        string pointKey = "point" + j.ToString();
                        System.Reflection.PropertyInfo pinfo = p.GetType().GetProperty(pointKey);
                        if (Lu.Util.Ext.IsEmpty(pinfo))
                        {
                            continue;
                        }


                        object pointvalue = pinfo.GetValue(p);
                        // The value is written to the property of the same name on the target
                        // model.
                        pconfig.GetType().GetProperty(pointKey).SetValue(pconfig, pointvalue);

                    }
                }


                try
                {
                    // "id" is left out, so the database assigns a new key instead of reusing the
                    // source row's id.
                    var dic = ModelBase.ObjectToDictionary(pconfig, new List<string> { "id" });
                    db.Insert("project_config", dic);
                }
                catch (Exception ex)
                {
                    // Returning here stops the loop. The project row and any configs inserted
                    // before the failure stay in the database.
                    CustomMessageBox.Show(ex.Message, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"), MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                    return;
                }
            }
        }

        /// <summary>
        /// Deletes the selected project after confirmation. The last remaining project cannot be
        /// deleted.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (dgProjectList.SelectedRows.Count == 0)
            {
                CustomMessageBox.Show( MultiLanguageUtil.GetDicText(languageDictList, "btnDelete_Click_Msg1", "请选择编辑的行")
                            , MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息")
                            , MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                return;
            }
            int id = Lu.Util.Ext.ToInt(dgProjectList.SelectedRows[0].Cells["id"].Value);
            if (id <= 0)
            {
                CustomMessageBox.Show( MultiLanguageUtil.GetDicText(languageDictList, "btnDelete_Click_Msg1", "请选择编辑的行")
                  , MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息")
                  , MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                return;
            }

            // dtProjectList mirrors the latest refresh. When it holds a single row, deleting would
            // leave no projects, so the request is refused.
            if (dtProjectList.Rows.Count == 1)
            {
                CustomMessageBox.Show(MultiLanguageUtil.GetDicText(languageDictList, "btnDelete_Click_Msg2", "需要保留一个项目")
                           , MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息")
                           , MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                return;
            }


            string msg = MultiLanguageUtil.GetDicText(languageDictList, "btnDelete_Click_Msg3", "确定要删除么，删除后无法恢复？");
            // The dialog offers OK and Cancel. The four texts passed are the translated button
            // labels.
            DialogResult dr=CustomMessageBox.Show(msg, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息")
                , MessageBoxButtons.OKCancel, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定")
                , MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnCancelText", "取消")
                , MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnYesText", "是")
                , MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnNoText", "否"));
            // Any result other than OK, including Cancel or closing the dialog, leaves everything
            // unchanged.
            if (dr == DialogResult.OK)
            {
                // Looked up again in case the row was removed after the grid was last loaded.
                var model = db.GetSingle<Project>("project", "*", string.Format("id={0}", id));

                if (Lu.Util.Ext.IsEmpty(model))
                {
                    CustomMessageBox.Show(MultiLanguageUtil.GetDicText(languageDictList, "btnDelete_Click_Msg4", "数据库中没有这个设备"), MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"), MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                    return;
                }
                else   //存在该记录
                {
                    // The project, its settings and its collected data are deleted in separate try
                    // blocks. A failure to delete the project is reported and keeps its settings and
                    // data; a failure in a later step is reported and the steps after it still run.
                    try
                    {
                        db.Delete("project", string.Format("id={0}", id));
                    }
                    catch (Exception ex)
                    {
                        CustomMessageBox.Show(string.Format(MultiLanguageUtil.GetDicText(languageDictList, "btnDelete_Click_Msg5", "删除时出错，信息：{0}"), ex.Message), MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"), MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                        return;
                    }
                    try
                    {
                        //删除项目配置数据
                        db.Delete("project_config", string.Format("project_id={0}", id));
                    }
                    catch (Exception ex)
                    {
                        CustomMessageBox.Show(string.Format(MultiLanguageUtil.GetDicText(languageDictList, "btnDelete_Click_Msg6", "删除项目设置时出错，信息：{0}"), ex.Message), MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"), MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                    }

                    try
                    {
                        //删除项目数据
                        db.Delete("project_data", string.Format("project_id={0}", id));
                    }
                    catch (Exception ex)
                    {
                        CustomMessageBox.Show(string.Format(MultiLanguageUtil.GetDicText(languageDictList, "btnDelete_Click_Msg7", "删除项目采集数据时出错，信息：{0}"), ex.Message), MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"), MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                    }

                    // Rebuilds dtProjectList, so the next delete counts the rows that remain.
                    refreshDataGridView();
                   
                    
                }
            }
        }
         

        /// <summary>
        /// 刷新列表
        /// </summary>
        void refreshDataGridView()
        {
            // Same query and conversion as GetProjectDataList. Assigning the new table to
            // DataSource rebinds the grid.
            var projectList = Project.ConvertToModelList(
               db.Select("project", "*", "id>0"));
            dtProjectList = projectList.ToDataTable((Project d) => new object[] { projectList });
            dgProjectList.DataSource = dtProjectList;

            // Repaints the grid after rebinding.
            dgProjectList.Refresh();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // An id above 0 comes only from btnModify_Click. btnNew_Click resets the flag to 0.
            if (modifyId>0)
            {
                var model = db.GetSingle<Project>("project", "*", string.Format("id={0}", modifyId));
                model.project_name = txtProjectName.Text;
                try
                {
                    var dic = new Dictionary<string, object>();
                    dic.Add("project_name", txtProjectName.Text);
                    // Only project_name is written. Batch, serial and counter values are left as
                    // stored.
                    db.Update("project", dic, string.Format("id={0}", modifyId));


                    refreshDataGridView();

                    // The panel closes only when the save succeeds. On an error it stays open with
                    // the typed name, so the user can try again.
                    groupBox1.Visible = false;
                }
                catch (Exception ex)
                {
                    CustomMessageBox.Show(string.Format(MultiLanguageUtil.GetDicText(languageDictList, "btnSave_Click_Msg2", "修改保存时出错，信息：{0}"), ex.Message), MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"), MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                }

            }
            else {
                //新建保存
                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic.Add("project_name", txtProjectName.Text);
                // A new project's batch number is today's date as eight digits: year, month, day.
                dic.Add("batch_number", System.DateTime.Now.ToString("yyyyMMdd"));
                // The remaining defaults are: serial number "001", increment 1, one repeat, and
                // collection counters at 0.
                dic.Add("serial_number", "001");
                dic.Add("auto_increment", 1);
                dic.Add("repeat_count", 1);
                dic.Add("collection_total", 0);
                dic.Add("collection_serial_number", 0);
                dic.Add("create_time", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                dic.Add("update_time", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                // The insert's return value is not used here. The refresh picks up the new row and
                // its id.
                try
                {
                    db.Insert("project", dic);
                    refreshDataGridView();

                    groupBox1.Visible = false;
                }
                catch (Exception ex)
                {
                    CustomMessageBox.Show(string.Format(MultiLanguageUtil.GetDicText(languageDictList, "btnSave_Click_Msg1","新建保存时出错，信息：{0}"), ex.Message), MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"), MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                }
            }
            
        }

        /// <summary>
        /// modifyId is left as it is. Both btnNew_Click and btnModify_Click set it again before the
        /// panel is shown.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            groupBox1.Visible = false;
        }

        private void dgProjectList_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Reacts only to clicks on the open button column. Clicks on other columns are handled
            // by dgProjectList_CellClick.
            if (e.ColumnIndex == dgProjectList.Columns["op_open"].Index)
            {
                // A RowIndex of -1 means the header row, which has no id.
                if (e.RowIndex < 0)
                    return;
                int id = Lu.Util.Ext.ToInt(dgProjectList.Rows[e.RowIndex].Cells["id"].Value);
                // projectId is set before InitSystem is called, so the main form has the chosen id
                // when it reinitialises.
                mainForm.projectId = id;
                mainForm.InitSystem(id);

                // This message appears after InitSystem returns normally.
                CustomMessageBox.Show(MultiLanguageUtil.GetDicText(languageDictList, "dgProjectList_CellContentClick_Msg1", "加载成功"), MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"), MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
            }
        }

        private void dgProjectList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            // Marks the clicked row as selected, including clicks on the open button column. The
            // Modify, Copy and Delete handlers act on SelectedRows[0], which is therefore the row
            // clicked last. Header clicks (RowIndex -1) are ignored.
            dgProjectList.Rows[e.RowIndex].Selected = true;
        }
    }
}
