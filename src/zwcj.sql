create table Zwcj (id nvarchar(50) primary key, [User_Name] nvarchar(50) not null,
  Zmz image, Zsz image, Zzz image, Zwmz image, Zxz image, Ymz image, Ysz image, Yzz image, Ywmz image, Yxz image);
create table lz_users (id nvarchar(50) primary key, cname nvarchar(50));
